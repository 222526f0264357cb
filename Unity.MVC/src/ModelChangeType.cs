namespace Unity.MVC 
{
	/// <summary>
	/// Defines all the possible types of changes that might have been made
	/// to the model.
	/// </summary>
	/// <remarks>
	/// Listeners compare these by their order: NONE is the lowest, then
	/// MODIFY &lt; UPDATE &lt; RENAME &lt; REFACTOR &lt; OPEN_OR_NEW_PROJECT.
	/// The mixed-case names are the views' names for the same steps.
	/// </remarks>
	public enum ModelChangeType 
	{
		NONE				= 0x0,
		MODIFY				= 0x1,
		UpdateDisplayed		= MODIFY,
		UPDATE				= 0x2,
		Update				= UPDATE,
		StateChange			= UPDATE,
		RENAME				= 0x3,
		REFACTOR			= 0x4,
		Reschedule			= REFACTOR,
		ChildChanged		= REFACTOR,
		Added				= REFACTOR,
		TasksAddedOrRemoved	= REFACTOR,
		All					= REFACTOR,
		Object				= REFACTOR,
		NewObject			= REFACTOR,
		OPEN_OR_NEW_PROJECT	= 0x5,
		CreateNew			= OPEN_OR_NEW_PROJECT,
		FullRefresh			= OPEN_OR_NEW_PROJECT
	}
}

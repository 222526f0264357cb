namespace Unity.MVC 
{
	/// <summary>
	/// Defines all the possible types of changes that might have been made
	/// to the model.
	/// </summary>
	public enum ModelChangeType 
	{
		NO_CHANGE			= 0x0,
		ENTITY_DATA			= 0x1,
		ENTITY_NAME			= 0x2,
		/// <summary>
		/// These are distinct values rather than bit flags, since 0x3 equals ENTITY_DATA |
		/// ENTITY_NAME, so compare them with == and never combine them.
		/// </summary>
		ENTITY_HIERARCHY	= 0x3,
		ENTITY_METADATA		= 0x4
	}
}

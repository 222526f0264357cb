using System;
using System.Windows.Forms;

namespace Alnonix.Controls
{
	// ====================================================
	/// <summary>
	/// This instance class manages resources to help
	/// us decide what the object we are hovering
	/// over is, and a class to handle sending notifications
	/// up to the class user when the 'hover' object
	/// changes.  This object has no references to any specific
	/// objects.
	/// </summary>
	internal class HoverStateClass
	{
		/// <summary>
		/// Verify if the passed object is our current hover object.
		/// </summary>
		/// <param name="hoverObject">
		/// The object to check if it is our current hover object.
		/// </param>
		/// <returns>
		/// <list type="table">
		/// <item>
		/// <term>true</term>
		/// <description>
		/// The passed object is currently the hover object.
		/// </description>
		/// </item>
		/// <item>
		/// <term>false</term>
		/// <description>
		/// The passed object is not the current hover object.
		/// </description>
		/// </item>
		/// </list>
		/// </returns>
// ................................
		internal bool
		IsHoverObject
			(
			object hoverObject
			)
		{
			// This overload matches only when no ID is registered, so an object registered with an
			// ID never matches here.
			if (m_HoverObject == hoverObject && m_HoverObjectID == null)
				return( true );
			return( false );
		} //* IsHoverObject(object hoverObject)


		/// <summary>
		/// Verify if the passed object and ID are our current hover object and hover object ID.
		/// </summary>
		/// <param name="hoverObject">
		/// The object to check if it is our current hover object.
		/// </param>
		/// <param name="hoverObjectID">
		/// Optional additional identifier that can be included with the hover object; null
		/// if it is not required.
		/// </param>
		/// <returns>
		/// <list type="table">
		/// <item>
		/// <term>true</term>
		/// <description>
		/// The passed object is currently the hover object.
		/// </description>
		/// </item>
		/// <item>
		/// <term>false</term>
		/// <description>
		/// The passed object is not the current hover object.
		/// </description>
		/// </item>
		/// </list>
		/// </returns>
// ................................
		internal bool
		IsHoverObject
			(
			object hoverObject,
			object hoverObjectID
			)
		{
			// Both comparisons are by reference, so an equal but separately boxed ID does not
			// match.
			if (m_HoverObject == hoverObject && m_HoverObjectID == hoverObjectID)
				return( true );
			return( false );
		} //* IsHoverObject(object hoverObject, object hoverObjectID)


		// ....................................
		/// <summary>
		/// This is a quick check if a hover object has already been
		/// registered.
		/// </summary>
		/// <returns>
		/// <list type="table">
		/// <item>
		/// <term>true</term>
		/// <description>
		/// There is a hover object.
		/// </description>
		/// </item>
		/// <item>
		/// <term>false</term>
		/// <description>
		/// There is no registered hover object.
		/// </description>
		/// </item>
		/// </list>
		/// </returns>
// ................................
		internal bool
		HaveHoverObject()
		{
			// Only the object is tested; a registration with a null object and a non-null ID
			// counts as having no hover object.
			if (m_HoverObject == null )
				return( false );
			else
				return( true );
		} //* HaveHoverObject()





		// ....................................
		/// <summary>
		/// Clears the registered hover object, if any.
		/// </summary>
// ................................
		internal void
		ClearHoverObject()
		{
			// Clearing also drops the state-change callback, after it has been told of the change.
			RegisterHoverObject( null, null );
		} //* ClearHoverObject()





		// ....................................
		/// <summary>
		/// Registers the specified object as our current hover object.
		/// </summary>
		/// <param name="hoverObject">
		/// The object to register as our hover object.
		/// </param>
// ................................
		internal void
		RegisterHoverObject
			(
			object hoverObject
			)
		{
			// Registering without a callback discards any callback held by the previous hover
			// object.
			RegisterHoverObject( hoverObject, null, null );
		} //* RegisterHoverObject(object hoverObject)






		// ....................................
		/// <summary>
		/// Registers the specified object and additional identifier
		/// as our current hover object.
		/// </summary>
		/// <param name="hoverObject">
		/// The object to register as our hover object.
		/// </param>
		/// <param name="hoverObjectID">
		/// Optional additional identifier that can be included with the hover object; null
		/// if it is not required.
		/// </param>
// ................................
		internal void
		RegisterHoverObject
			(
			object hoverObject,
			object hoverObjectID
			)
		{
			RegisterHoverObject( hoverObject, hoverObjectID, null );
		} //* RegisterHoverObject(object hoverObject, object hoverObjectID)





		// ....................................
		/// <summary>
		/// Registers the specified object and additional identifier
		/// as our current hover object, with a callback delegate that
		/// is called when the state changes, or the register
		/// call is made.
		/// </summary>
		/// <param name="hoverObject">
		/// The object to register as our hover object.
		/// </param>
		/// <param name="hoverObjectID">
		/// Optional additional identifier that can be included with the hover object; null
		/// if it is not required.
		/// </param>
		/// <param name="hover_OnStateChange">
		/// The callback delegate to call when the hover state changes; null
		/// if it is not required.
		/// </param>
// ................................
		internal void
		RegisterHoverObject
			(
			object hoverObject,
			object hoverObjectID,
			HoverObject_OnStateChangeCallback hover_OnStateChange
			)
		{
			// nothing to do if there is no change...
			if (m_HoverObject != hoverObject ||
				m_HoverObjectID != hoverObjectID)
			{
				// The old callback is told first, while the old object and ID are still current,
				// so it can drop its hover look.
				CallHoverObject_OnStateChange();

				m_HoverObject = hoverObject;
				m_HoverObjectID = hoverObjectID;
				// The callback is replaced only when the object or ID changes; registering the
				// same pair again keeps the old one.
				Hover_OnStateChange = hover_OnStateChange;

				// The new callback is then called with the new object, so it can show its hover
				// look; with no callback nothing is called.
				CallHoverObject_OnStateChange();

			} // something is changing...
		} // RegisterHoverObject(object hoverObject, object hoverObjectID, HoverObject_OnStateChangeCallback hover_OnStateChange)






		// ....................................
		/// <summary>
		/// An internal method to call the hover object's OnStateChange
		/// callback routine, if one has been given to us.
		/// </summary>
// ................................
		internal void
		CallHoverObject_OnStateChange()
		{
			// The callback gets the current object and ID, which may be null after a clear.
			if (Hover_OnStateChange != null)
				Hover_OnStateChange(m_HoverObject, m_HoverObjectID);

		} // CallHoverObject_OnStateChange





		// ....................................
		/// <summary>
		/// Gets the current hover object, or null if no
		/// hover object has been registered.
		/// </summary>
// ................................
		internal object
		HoverObject { get { return( m_HoverObject ); } }






		// ....................................
		/// <summary>
		/// Gets the current hover object's ID, or null if 
		/// the hover object is null or the user did not
		/// provide an ID with the register.
		/// </summary>
// ................................
		internal object
		HoverObjectID { get { return( m_HoverObjectID ); } }






		// ....................................
		/// <summary>
		/// Object local data
		/// </summary>
// ................................
		private object m_HoverObject = null;
		private object m_HoverObjectID = null;
		/// <summary>
		/// Holds at most one callback, and only for the current hover object.
		/// </summary>
		private HoverObject_OnStateChangeCallback Hover_OnStateChange = null;

}	//* HoverStateClass
}	//* Alnonix.Controls namespace

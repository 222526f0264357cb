using System;
using System.Drawing;
using System.Windows.Forms;

namespace Alnonix.Controls
{
	// ====================================================
	/// <summary>
	/// This instance class manages resources to help
	/// us decide what the object we are capturing the
	/// mouse (and keyboard) for, and provides notification
	/// to the user class when we release (or capture) the 
	/// mouse.
	/// </summary>
	internal class CaptureStateClass
	{

		/// <summary>
		/// Verify if the passed object is our current capture object.
		/// </summary>
		/// <param name="CaptureObject">
		/// The object to check if it is our current capture object.
		/// </param>
		/// <returns>
		/// <list type="table">
		/// <item>
		/// <term>true</term>
		/// <description>
		/// The passed object is currently the capture object.
		/// </description>
		/// </item>
		/// <item>
		/// <term>false</term>
		/// <description>
		/// The passed object is not the current capture object.
		/// </description>
		/// </item>
		/// </list>
		/// </returns>
// ................................
		internal bool
		IsCaptureObject
			(
			object CaptureObject
			)
		{
			// This overload matches only a capture registered without an ID.
			if (m_CaptureObject == CaptureObject && m_CaptureObjectID == null)
				return (true);
			return (false);
		} //* IsCaptureObject(object CaptureObject)

		/// <summary>
		/// Verify if the passed object and ID are our current capture object and capture object ID.
		/// </summary>
		/// <param name="CaptureObject">
		/// The object to check if it is our current capture object.
		/// </param>
		/// <param name="CaptureObjectID">
		/// Optional additional identifier that can be included with the capture object; null
		/// if it is not required.
		/// </param>
		/// <returns>
		/// <list type="table">
		/// <item>
		/// <term>true</term>
		/// <description>
		/// The passed object and ID are currently the capture object and capture object ID.
		/// </description>
		/// </item>
		/// <item>
		/// <term>false</term>
		/// <description>
		/// The passed object and ID are not the current capture object and capture object ID.
		/// </description>
		/// </item>
		/// </list>
		/// </returns>
// ................................
		internal bool
		IsCaptureObject
			(
			object CaptureObject,
			object CaptureObjectID
			)
		{
			// Both comparisons are by reference.
			if (m_CaptureObject == CaptureObject && m_CaptureObjectID == CaptureObjectID)
				return (true);
			return (false);
		} //* IsCaptureObject(object CaptureObject, object CaptureObjectID)


		// ....................................
		/// <summary>
		/// This is a quick check if a capture object has already been
		/// registered.
		/// </summary>
		/// <returns>
		/// <list type="table">
		/// <item>
		/// <term>true</term>
		/// <description>
		/// There is a capture object.
		/// </description>
		/// </item>
		/// <item>
		/// <term>false</term>
		/// <description>
		/// There is no registered capture object.
		/// </description>
		/// </item>
		/// </list>
		/// </returns>
// ................................
		internal bool
		HaveCaptureObject()
		{
			// Only the object is tested; a capture registered with a null object counts as no
			// capture.
			if ( m_CaptureObject == null )
				return( false );
			else
				return( true );
		} //* HaveCaptureObject()





		// ....................................
		/// <summary>
		/// Clears the registered capture object, if any.
		/// </summary>
// ................................
		internal void
		ClearCaptureObject()
		{
			// Clearing runs the old state-change callback and drops every capture callback; it
			// does not set Capture to false on any control.
			RegisterCaptureObject( null, null, null, StrategyReasonEnum.Eval, MouseButtons.None, 
						System.Drawing.Rectangle.Empty, Point.Empty );
		} //* ClearCaptureObject()





		// ....................................
		/// <summary>
		/// Registers the specified object as our current capture object.
		/// </summary>
		/// <param name="Ctrl">
		/// The control that takes the focus and captures the mouse
		/// when a capture object is registered.
		/// </param>
		/// <param name="CaptureObject">
		/// The object to register as our capture object.
		/// </param>
		/// <param name="CaptureObjectID">
		/// Optional additional identifier that can be included with the capture object; null
		/// if it is not required.
		/// </param>
		/// <param name="CaptureReason">
		/// A few select reasons why we captured the mouse event large enough to encapsulate
		/// the events we are watching for.
		/// </param>
		/// <param name="CaptureButton">
		/// If the reason the object is being captured is due to a mouse button event, this
		/// value is set to which mouse button it is.  If the reason is anything else, the
		/// value will be MouseButtons.None.
		/// </param>
		/// <param name="r">
		/// For reasons other than the mouse (or maybe KeyDown) we may need to know a point around
		/// which we have captured the event.  We encapulate it as a rectangle and store it
		/// as such.  This is used in the mouse drag and drop operations and KeyDown.
		/// </param>
		/// <param name="pt">
		/// For mouse events, the point on which the mouse event occured.
		/// </param>
// ................................
		internal void
		RegisterCaptureObject
			(
			AlnonixUserControl Ctrl,
			object CaptureObject,
			object CaptureObjectID,
			StrategyReasonEnum CaptureReason,
			MouseButtons CaptureButton,
			System.Drawing.Rectangle r,
			Point pt
			)
		{
			// nothing to do if there is no change...
			if (m_CaptureObject != CaptureObject ||
				m_CaptureObjectID != CaptureObjectID)
			{
				// Unlike the hover class, only the outgoing object is told; the state-change
				// callback is cleared below, so the new object is not called here.
				if (HaveCaptureObject())
					CallCaptureObject_OnStateChange();

				m_CaptureObject = CaptureObject;
				m_CaptureObjectID = CaptureObjectID;
				m_CaptureReason = CaptureReason;
				m_CaptureButton = CaptureButton;
				m_CaptureRectangle = r;
				m_CapturePoint = pt;
				// Drag tracking restarts with each new capture; RegisterDragPoint has to be called
				// again.
				m_fPossibleDrag = false;
				m_fHasMoved = false;

				// pull all the 'delegate' references to the callback functions, if any
				Capture_OnMouseDown = null;
				// Callbacks are always cleared here; the overload with callbacks sets them after
				// this call, so re-registering the same object and ID keeps the old values and
				// only replaces callbacks.
				Capture_OnMouseMove = null;
				Capture_OnMouseUp = null;
				Capture_OnKeyDown = null;
				Capture_OnKeyPress = null;
				Capture_OnKeyUp = null;

				Capture_OnStateChange = null;

				if (m_CaptureObject != null)
				{
					// Focus is taken before capturing so key events reach this control during the
					// capture.
					Ctrl.Focus();
					Ctrl.Capture = true;
				}

			} // something is changing...
		} // RegisterCaptureObject





		// ....................................
		/// <summary>
		/// Registers the specified object and additional identifier
		/// as our current capture object, together with its callbacks.
		/// </summary>
		/// <param name="Ctrl">
		/// The control that takes the focus and captures the mouse
		/// when a capture object is registered.
		/// </param>
		/// <param name="CaptureObject">
		/// The object to register as our capture object.
		/// </param>
		/// <param name="CaptureObjectID">
		/// Optional additional identifier that can be included with the capture object; null
		/// if it is not required.
		/// </param>
		/// <param name="CaptureReason">
		/// A few select reasons why we captured the mouse event large enough to encapsulate
		/// the events we are watching for.
		/// </param>
		/// <param name="CaptureButton">
		/// If the reason the object is being captured is due to a mouse button event, this
		/// value is set to which mouse button it is.  If the reason is anything else, the
		/// value will be MouseButtons.None.
		/// </param>
		/// <param name="r">
		/// For reasons other than the mouse (or maybe KeyDown) we may need to know a point around
		/// which we have captured the event.  We encapulate it as a rectangle and store it
		/// as such.  This is used in the mouse drag and drop operations and KeyDown.
		/// </param>
		/// <param name="pt">
		/// For mouse events, the point on which the mouse event occured.
		/// </param>
		/// <param name="capture_OnMouseDown">
		/// A callback delegate to handle mouse down when captured.
		/// </param>
		/// <param name="capture_OnMouseMove">
		/// A callback delegate to handle mouse move when captured.
		/// </param>
		/// <param name="capture_OnMouseUp">
		/// A callback delegate to handle mouse up when captured.
		/// </param>
		/// <param name="capture_OnKeyDown">
		/// A callback delegate to handle key down when captured.
		/// </param>
		/// <param name="capture_OnKeyPress">
		/// A callback delegate to handle key press when captured.
		/// </param>
		/// <param name="capture_OnKeyUp">
		/// A callback delegate to handle key up when captured.
		/// </param>
		/// <param name="capture_OnStateChange">
		/// A callback delegate to handle state change when captured.
		/// </param>
// ................................
		internal void
		RegisterCaptureObject
			(
			AlnonixUserControl Ctrl,
			object CaptureObject,
			object CaptureObjectID,
			StrategyReasonEnum CaptureReason,
			MouseButtons CaptureButton,
			System.Drawing.Rectangle r,
			Point pt,
			CaptureObject_OnMouseDownCallback capture_OnMouseDown,
			CaptureObject_OnMouseMoveCallback capture_OnMouseMove,
			CaptureObject_OnMouseUpCallback capture_OnMouseUp,
			CaptureObject_OnKeyDownCallback capture_OnKeyDown,
			CaptureObject_OnKeyPressCallback capture_OnKeyPress,
			CaptureObject_OnKeyUpCallback capture_OnKeyUp,
			CaptureObject_OnStateChangeCallback capture_OnStateChange
			)
		{
			// Must run first, because it clears the callbacks that are assigned next.
			RegisterCaptureObject( Ctrl, CaptureObject, CaptureObjectID, CaptureReason, CaptureButton, r, pt );

			Capture_OnMouseDown = capture_OnMouseDown;
			Capture_OnMouseMove = capture_OnMouseMove;
			Capture_OnMouseUp = capture_OnMouseUp;
			Capture_OnKeyDown = capture_OnKeyDown;
			Capture_OnKeyPress = capture_OnKeyPress;
			Capture_OnKeyUp = capture_OnKeyUp;
			Capture_OnStateChange = capture_OnStateChange;

		} //* RegisterCaptureObject (with callbacks)





		// =================================
		/// <summary>
		/// Marks the current capture as a possible drag.
		/// </summary>
		// ---------------------------------
		internal void
		RegisterDragPoint()
		{
			// Only marks the capture; IsDrag then also needs the mouse to leave the drag
			// rectangle.
			m_fPossibleDrag = true;

		} //* RegisterDragPoint






		// =================================
		/// <summary>
		/// Determines if we have captured the mouse on a drag
		/// object -- the Point must be the current point, and
		/// at this point we don't know what the times actually
		/// are since last the mouse moved, if at all.
		/// </summary>
		/// <param name="ptScreen">
		/// The Point for which we need to make a determination;
		/// this is in local screen coordinates.
		/// </param>
		/// <returns>
		/// True if it's a Drag object, false otherwise.
		/// </returns>
		// ---------------------------------
		internal bool
		IsDrag
			(
			Point ptScreen
			)
		{
			// Without a marked drag point this is always false, whatever the distance moved.
			if (m_fPossibleDrag == false)
				return( false );

			return( HasMoved( ptScreen ) );

		} //* IsDrag






		// =================================
		/// <summary>
		/// Checks whether the mouse has moved out of the system
		/// drag rectangle around the capture point; once it has,
		/// it stays moved until the next capture.
		/// </summary>
		/// <param name="ptScreen">
		/// The Point for which we need to make a determination;
		/// this is in local screen coordinates.
		/// </param>
		/// <returns>
		/// True if it's a Drag object, false otherwise.
		/// </returns>
		// ---------------------------------
		internal bool
		HasMoved
			(
			Point ptScreen
			)
		{
			// Latched: once the mouse has left the rectangle it stays moved even if it returns.
			if( m_fHasMoved == true )
				return( true );

			Rectangle r;
			Size WinDrag;

			// The OS has "the size that must pass between the click and
			// where the mouse is now before we ignore it"
			//
			// This value is read only
			WinDrag = SystemInformation.DragSize;
			// The rectangle is the system drag size centred on the capture point; with a 4x4 drag
			// size and a capture at (100,100) it covers 98 to 101 on each axis.
			r = new Rectangle(m_CapturePoint, WinDrag );
			r.Offset(-WinDrag.Width / 2, -WinDrag.Height / 2);

			// ptScreen must use the same coordinates as the capture point, or the comparison is
			// meaningless.
			if( r.Contains( ptScreen ) == false)
				m_fHasMoved = true;
			
			return( m_fHasMoved );

		} //* HasMoved






		// ....................................
		/// <summary>
		/// Property :	CaptureReason
		/// 
		/// The reason given for currently
		/// capturing the mouse.
		/// </summary>
// ................................
		internal StrategyReasonEnum
		CaptureReason { get { return( m_CaptureReason ); } }






		// ....................................
		/// <summary>
		/// Property :	CaptureButton
		/// 
		/// The button that was clicked for
		/// currently capturing the mouse.
		/// </summary>
// ................................
		internal MouseButtons
		CaptureButton { get { return( m_CaptureButton ); } }






		// ....................................
		/// <summary>
		/// GET Property :	CaptureRectangle
		/// </summary>
		/// <value>
		/// The rectangle registered with the current capture.
		/// </value>
// ................................
		internal Rectangle
		CaptureRectangle { get { return( m_CaptureRectangle ); } }






		// ....................................
		/// <summary>
		/// Object local methods -- used to call delegates
		/// or other things.
		/// </summary>
// ................................
		internal void
		CallCaptureObject_OnStateChange()
		{
			// Raised with the current object, so during a change it gets the outgoing capture.
			if (Capture_OnStateChange != null)
				Capture_OnStateChange(m_CaptureObject, m_CaptureObjectID);
		} //* CallCaptureObject_OnStateChange


		/// <summary>
		/// Each dispatcher passes the capture object and ID with the event, and does nothing when
		/// no callback was registered.
		/// </summary>
		internal void
		CallCaptureObject_OnMouseDown(System.Windows.Forms.MouseEventArgs me)
		{
			if( Capture_OnMouseDown != null )
				Capture_OnMouseDown( m_CaptureObject, m_CaptureObjectID, me );

		} //* CallCaptureObject_OnMouseDown(me)

		internal void
		CallCaptureObject_OnMouseMove(System.Windows.Forms.MouseEventArgs me)
		{
			if( Capture_OnMouseMove != null )
				Capture_OnMouseMove( m_CaptureObject, m_CaptureObjectID, me );

		} //* CallCaptureObject_OnMouseMove(me)

		internal void
		CallCaptureObject_OnMouseUp(System.Windows.Forms.MouseEventArgs me)
		{
			if( Capture_OnMouseUp != null )
				Capture_OnMouseUp( m_CaptureObject, m_CaptureObjectID, me );


		} //* CallCaptureObject_OnMouseUp(me)

		internal void
		CallCaptureObject_OnKeyUp(System.Windows.Forms.KeyEventArgs ke)
		{
			if( Capture_OnKeyUp != null )
				Capture_OnKeyUp( m_CaptureObject, m_CaptureObjectID, ke );

		} //* CallCaptureObject_OnKeyUp(ke)

		internal void
		CallCaptureObject_OnKeyDown(System.Windows.Forms.KeyEventArgs ke)
		{
			if( Capture_OnKeyDown != null )
				Capture_OnKeyDown( m_CaptureObject, m_CaptureObjectID, ke );

		} //* CallCaptureObject_OnKeyDown(ke)

		internal void
		CallCaptureObject_OnKeyPress(System.Windows.Forms.KeyPressEventArgs ke)
		{
			if( Capture_OnKeyPress != null )
				Capture_OnKeyPress( m_CaptureObject, m_CaptureObjectID, ke );

		} //* CallCaptureObject_OnKeyPress(ke)







		// ....................................
		/// <summary>
		/// Object local data
		/// </summary>
// ................................
		private object m_CaptureObject = null;
		private object m_CaptureObjectID = null;
		/// <summary>
		/// Holds whatever reason the last capture or clear gave; it is not reset to a separate "no
		/// capture" value.
		/// </summary>
		private StrategyReasonEnum m_CaptureReason;
		private MouseButtons m_CaptureButton = MouseButtons.None;
		private System.Drawing.Rectangle m_CaptureRectangle = System.Drawing.Rectangle.Empty;
		/// <summary>
		/// Screen position used as the centre of the drag rectangle.
		/// </summary>
		private Point m_CapturePoint = Point.Empty;
		private bool m_fPossibleDrag = false;
		private bool m_fHasMoved = false;
		private CaptureObject_OnMouseDownCallback	Capture_OnMouseDown = null;
		private CaptureObject_OnMouseMoveCallback	Capture_OnMouseMove = null;
		private CaptureObject_OnMouseUpCallback		Capture_OnMouseUp = null;
		private CaptureObject_OnKeyDownCallback		Capture_OnKeyDown = null;
		private CaptureObject_OnKeyPressCallback	Capture_OnKeyPress = null;
		private CaptureObject_OnKeyUpCallback		Capture_OnKeyUp = null;
		private CaptureObject_OnStateChangeCallback	Capture_OnStateChange = null;

	}	//* CaptureStateClass
}	//* Alnonix.Controls namespace

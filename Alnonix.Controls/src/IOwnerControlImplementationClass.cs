using System;
using System.Drawing;
using System.Windows.Forms;

namespace Alnonix.Controls
{
	/// <summary>
	/// This is a helper class that we require since we cannot
	/// use 'base.OnMouseXXX' on a user control that has
	/// subclassed a User Control, and we cannot make each and
	/// every OnMouseXXX method in each and every user control
	/// virtual.  For the user control we also need to handle
	/// the other Mouse and Key events as well, since we want
	/// to handle those internally.
	/// </summary>
	internal class IOwnerControlImplementationClass
	{
		// ==================================================
		/// <summary>
		/// Constructor for the IOwnerControlImplemenationClass
		/// object.
		/// </summary>
		/// <param name="thisControl">
		/// The control that is using this object to service
		/// it's OnMouseMove, OnMouseLeave and OnMouseEnter
		/// events, passed to us so that we later can do 
		/// call-throughs to it's event handler delegates.
		/// </param>
		/// <param name="fCompositeWindow">
		/// Tells us whether the derived control uses
		/// the same HWND for all of his columns or not.
		/// If so, we have to deal with the fact that moving
		/// from column to column causes a flurry of Leave and
		/// Enter events that we don't necessarily want.
		/// </param>
// ..................................................
		internal IOwnerControlImplementationClass
			(
			AlnonixUserControl thisControl,
			bool fCompositeWindow
			)
		{
			// The control must implement IOwnerControl; every handler casts it with "as" and uses
			// the result without a null check.
			m_thisControl = thisControl;
			m_fCompositeWindow = fCompositeWindow;

			// One static handler serves every instance and finds its owner through the timer Tag,
			// so the Tag must be set before the timer can first start.
			m_MouseMoveTimer.Tick += new System.EventHandler(TimerEventProcessor);
			// store myself for the static routine that fires
			// off the event off to this class instance
			m_MouseMoveTimer.Tag = this;

			// in the same way, set up the Mouse Hover Help timer
			m_MouseMoveHoverTimer.Tick += new System.EventHandler(HoverTimerEventProcessor);
			// store myself for the static routine that fires
			// off the event off to this class instance
			m_MouseMoveHoverTimer.Tag = this;

		} //* IOwnerControlImplementationClass constructor



		// ==================================================
		/// <summary>
		/// Destructor for the IOwnerControlImplementationClass 
		/// class instance object.
		/// </summary>
// ..................................................
		~IOwnerControlImplementationClass()
		{
			// Both timers are stopped and disposed here, so no tick can reach an instance that is
			// being finalized.
			m_MouseMoveTimer.Stop();
			m_MouseMoveTimer.Dispose();

			m_MouseMoveHoverTimer.Stop();
			m_MouseMoveHoverTimer.Dispose();

		}
		//* destructor for IOwnerControlImplementationClass

		// Called when the owning control is disposed, so a pending idle timer cannot pop on a
		// control whose window is gone.
		internal void StopTimers()
		{
			m_MouseMoveTimer.Stop();
			m_MouseMoveHoverTimer.Stop();
		}


		// ==================================================
		/// <summary>
		/// The OnMouseMove event handler for the Class 
		/// containing this object, belonging to the class 
		/// containing this object, calls this method.
		/// </summary>
		/// <param name="e">
		/// The MouseEventArgs parameter for the OnMouseMove
		/// event.
		/// </param>
// ..................................................
		internal void
		OnMouseMove
			(
			MouseEventArgs e
			)
		{
			// Stopping both timers on every move restarts the idle countdown, so they only expire
			// once the mouse has been still for the full interval.
			m_MouseMoveTimer.Stop();
			m_MouseMoveHoverTimer.Stop();

			// The public MouseMove event is raised before the timers restart, whatever the enabled
			// or capture state.
			IOwnerControl il = m_thisControl as IOwnerControl;
			MouseEventHandler eh = il.GetMouseMoveEv();
			if (eh != null)
				eh(m_thisControl, e);

			// only if the control is enabled, only if the control
			// has not captured the mouse, let's keep track
			// of idle time
			if (m_thisControl.Enabled == true &&
				m_thisControl.CaptureState.HaveCaptureObject() == false)
			{
				// The interval is reapplied on each start so a changed MouseMoveInterval takes
				// effect on the next move.
				m_MouseMoveTimer.Interval = m_MousePopInterval;
				m_MouseMoveTimer.Start();
				
				// The hover timer runs alongside the move timer; with the defaults (500 and 1000
				// ms) the move pop comes first and the hover pop half a second later.
				m_MouseMoveHoverTimer.Interval = m_MouseHoverPopInterval;
				m_MouseMoveHoverTimer.Start();
			}

		} // OnMouseMove



		// ==================================================
		/// <summary>
		/// The OnMouseMoveTimer event handler for the Class 
		/// containing this object.  The class manages this 
		/// internally.
		/// </summary>
		/// <param name="e">
		/// The EventArgs parameter passed to the class's
		/// handler.
		/// </param>
// ..................................................
		protected virtual void
		OnMouseMoveTimer
			(
			EventArgs e
			)
		{
			// this is required, or we'll fire once for each
			// elasped time from the time the mouse started
			// moving.
			m_MouseMoveTimer.Stop();

			// The owner's internal handling runs before the public MouseMoveTimer event, so
			// subscribers see its effects.
			IOwnerControl il = m_thisControl as IOwnerControl;
			il.MouseMoveTimerPop(e);

			EventHandler eh = il.GetMouseMoveTimerEv();
			if (eh != null)
				eh(m_thisControl, e);

		} // OnMouseMoveTimer



		// ==================================================
		/// <summary>
		/// The OnMouseMoveTimer event handler for any object,
		/// used to redistribute the event to the object instance
		/// stored in the Tag of the timer that fired.
		/// </summary>
		/// <param name="myObject">
		/// The Timer object firing this event.
		/// </param>
		/// <param name="e">
		/// The EventArgs parameter that came with the event.
		/// </param>
// ..................................................
		private static void
		TimerEventProcessor
			(
			object myObject,
			EventArgs e
			)
		{
			// Myself comes from the Tag set in the constructor; a timer without that Tag would
			// throw here.
			System.Windows.Forms.Timer t = myObject as System.Windows.Forms.Timer;
			IOwnerControlImplementationClass iocImpl = t.Tag as IOwnerControlImplementationClass;
			// Stopped here as well as in OnMouseMoveTimer, so a derived override that skips the
			// stop still fires only once.
			iocImpl.m_MouseMoveTimer.Stop();
			iocImpl.OnMouseMoveTimer(e);

		} // TimerEventProcessor



		// ==================================================
		/// <summary>
		/// The OnMouseMoveHoverTimer event handler for the Class 
		/// containing this object, which the class manages 
		/// internally.
		/// </summary>
		/// <param name="e">
		/// The EventArgs parameter passed to the handler 
		/// delegate for the class.
		/// </param>
// ..................................................
		protected virtual void
		OnMouseMoveHoverTimer
			(
			EventArgs e
			)
		{
			// this is required, or we'll fire once for each
			// elasped time from the time the mouse started
			// moving.
			m_MouseMoveHoverTimer.Stop();

			// As with the move timer, internal handling runs before the public hover timer event.
			IOwnerControl il = m_thisControl as IOwnerControl;
			il.MouseMoveHoverTimerPop(e);

			EventHandler eh = il.GetMouseMoveHoverTimerEv();
			if (eh != null)
				eh(m_thisControl, e);

		} // OnMouseMoveHoverTimer



		// ==================================================
		/// <summary>
		/// The OnMouseMoveHoverTimer event handler for any object,
		/// used to redistribute the event to the object instance
		/// stored in the Tag of the timer that fired.
		/// </summary>
		/// <param name="myObject">
		/// The Timer object firing this event.
		/// </param>
		/// <param name="e">
		/// The EventArgs parameter that came with the event.
		/// </param>
// ..................................................
		private static void
		HoverTimerEventProcessor
			(
			object myObject,
			EventArgs e
			)
		{
			System.Windows.Forms.Timer t = myObject as System.Windows.Forms.Timer;
			IOwnerControlImplementationClass iocImpl = t.Tag as IOwnerControlImplementationClass;
			// Stopping before dispatch makes each idle period produce a single hover pop.
			iocImpl.m_MouseMoveHoverTimer.Stop();
			iocImpl.OnMouseMoveHoverTimer(e);

		} // HoverTimerEventProcessor



		// ==================================================
		/// <summary>
		/// The OnMouseWheel event handler for the Class 
		/// containing this object, belonging to the class 
		/// containing this object, calls this method.
		/// </summary>
		/// <param name="e">
		/// The MouseEventArgs parameter for the OnMouseWheel
		/// event.
		/// </param>
// ..................................................
		internal void
		OnMouseWheel
			(
			MouseEventArgs e
			)
		{
			// Wheel events are passed straight through; they do not reset the idle timers.
			IOwnerControl il = m_thisControl as IOwnerControl;
			MouseEventHandler eh = il.GetMouseWheelEv();
			if (eh != null)
				eh(m_thisControl, e);

		} // OnMouseWheel



		// ==================================================
		/// <summary>
		/// The OnMouseEnter event handler for the Class 
		/// containing this object, belonging to the class 
		/// containing this object, calls this method.
		/// </summary>
		/// <param name="e">
		/// The EventArgs parameter for the OnMouseEnter
		/// event.
		/// </param>
// ..................................................
		internal void
		OnMouseEnter
			(
			EventArgs e
			)
		{
			// if we have not yet 'entered', then we are
			// entering.  If we are already 'entered' we're
			// switching on our composite window, so there's
			// no reason the fire this event.
			if (m_fEntered == false)
			{
				// m_fEntered suppresses repeated Enter events while the mouse moves between parts
				// of a composite window.
				m_fEntered = true;
				// Clearing this lets the next OnMouseHover raise the hover event once for the new
				// entry.
				m_fHoverSent = false;

				IOwnerControl il = m_thisControl as IOwnerControl;
				EventHandler eh = il.GetMouseEnterEv();
				if (eh != null)
					eh(m_thisControl, e);
			}

		} // OnMouseEnter



		// ==================================================
		/// <summary>
		/// The OnMouseLeave event handler for the Class 
		/// containing this object, belonging to the class 
		/// containing this object, calls this method.
		/// </summary>
		/// <param name="e">
		/// The EventArgs parameter for the OnMouseLeave
		/// event.
		/// </param>
// ..................................................
		internal void
		OnMouseLeave
			(
			EventArgs e
			)
		{
			// get the current mouse position
			Point ptScreenPos = System.Windows.Forms.Control.MousePosition;
			// The mouse position is read at the time of the call, not taken from the event, so a
			// Leave raised while still inside the client area is recognised.
			Point ptLocalPos = m_thisControl.PointToClient(ptScreenPos);

			// if it's a composite window, check to see if the
			// position isn't in the client rectangle.  This
			// allows us to insure that it's a real leave, and
			// not a false one for a composite window
			if (m_fCompositeWindow == false ||
				m_thisControl.ClientRectangle.Contains(ptLocalPos) == false)
			{
				// On a real leave the idle timers stop, so no timer pop arrives after the mouse
				// has gone.
				m_MouseMoveTimer.Stop();
				m_MouseMoveHoverTimer.Stop();
				// Clearing the hover object also fires the old object's state-change callback, if
				// one was registered.
				m_thisControl.HoverState.ClearHoverObject();
				// Reset so the next real entry raises MouseEnter again.
				m_fEntered = false;

				IOwnerControl il = m_thisControl as IOwnerControl;

				// equivalent of class base.OnMouseLeave(e)
				il.LeavingControl();

				// The public Leave event is raised only after the internal state is reset and
				// LeavingControl has run.
				EventHandler eh = il.GetMouseLeaveEv();
				if (eh != null)
					eh(m_thisControl, e);
			}
		} // OnMouseLeave



		// ==================================================
		/// <summary>
		/// The OnMouseDown event handler for the Class 
		/// containing this object, belonging to the class 
		/// containing this object, calls this method.
		/// </summary>
		/// <param name="e">
		/// The MouseEventArgs parameter for the OnMouseDown
		/// event.
		/// </param>
// ..................................................
		internal void
		OnMouseDown
			(
			MouseEventArgs e
			)
		{
			// Down, up, click and double-click are passed through unchanged and do not affect the
			// timers.
			IOwnerControl il = m_thisControl as IOwnerControl;
			MouseEventHandler eh = il.GetMouseDownEv();
			if (eh != null)
				eh(m_thisControl, e);

		} // OnMouseDown



		// ==================================================
		/// <summary>
		/// The OnMouseUp event handler for the Class 
		/// containing this object, belonging to the class 
		/// containing this object, calls this method.
		/// </summary>
		/// <param name="e">
		/// The MouseEventArgs parameter for the OnMouseUp
		/// event.
		/// </param>
// ..................................................
		internal void
		OnMouseUp
			(
			MouseEventArgs e
			)
		{
			IOwnerControl il = m_thisControl as IOwnerControl;
			MouseEventHandler eh = il.GetMouseUpEv();
			if (eh != null)
				eh(m_thisControl, e);

		} // OnMouseUp



		// ==================================================
		/// <summary>
		/// The OnMouseHover event handler for the Class 
		/// containing this object, belonging to the class 
		/// containing this object, calls this method.
		/// </summary>
		/// <param name="e">
		/// The EventArgs parameter for the OnMouseHover
		/// event.
		/// </param>
// ..................................................
		internal void
		OnMouseHover
			(
			EventArgs e
			)
		{
			// MouseHover is raised only once per entry; OnMouseEnter re-arms it.
			if (m_fHoverSent == false)
			{
				m_fHoverSent = true;

				IOwnerControl il = m_thisControl as IOwnerControl;
				EventHandler eh = il.GetMouseHoverEv();
				if (eh != null)
					eh(m_thisControl, e);
			}
		} // OnMouseHover


		// ==================================================
		/// <summary>
		/// The OnMouseClick event handler for the Class 
		/// containing this object, belonging to the class 
		/// containing this object, calls this method.
		/// </summary>
		/// <param name="e">
		/// The MouseEventArgs parameter for the OnMouseClick
		/// event.
		/// </param>
// ..................................................
		internal void
		OnMouseClick(MouseEventArgs e)
		{
			IOwnerControl il = m_thisControl as IOwnerControl;
			MouseEventHandler eh = il.GetMouseClickEv();
			if (eh != null)
				eh(m_thisControl, e);

		} // OnMouseClick


		// ==================================================
		/// <summary>
		/// The OnMouseDoubleClick event handler for the Class 
		/// containing this object, belonging to the class 
		/// containing this object, calls this method.
		/// </summary>
		/// <param name="e">
		/// The MouseEventArgs parameter for the OnMouseDoubleClick
		/// event.
		/// </param>
// ..................................................
		internal void
		OnMouseDoubleClick(MouseEventArgs e)
		{
			IOwnerControl il = m_thisControl as IOwnerControl;
			MouseEventHandler eh = il.GetMouseDoubleClickEv();
			if (eh != null)
				eh(m_thisControl, e);

		} // OnMouseDoubleClick

		// ==================================================
		/// <summary>
		/// Used to get and set the value of the time in milleseconds
		/// we'll use during mouse movemement events as a delay
		/// before we pop the Mouse Move Timer event.  Setting
		/// is fine anytime, but has immediate effect, so it really
		/// will most probably only be set by the control user 
		/// before the control even gets displayed.
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// We throw this if the value is too small (less than 50).
		/// </exception>
// ..................................................
		internal int
		MouseMoveInterval
		{
			// Default is 500 ms; setting a value below 50 throws and leaves the old value in
			// place.
			get {  return( m_MousePopInterval );  }
			set
			{
				// nothing to do if nothing changed...
				if (m_MousePopInterval == value)
					return;

				// the interval has to be a minimal size or else
				// throw an exception up to the caller; this also
				// rules out -1 (infinite) and zero, since with
				// either of them the event would never be called
				if (value < 50)
					throw( new ArgumentOutOfRangeException() );

				// update the member value
				m_MousePopInterval = value;

				// this will take effect the next time we start
				m_MouseMoveTimer.Interval = m_MousePopInterval;
			}
		} // MouseMoveInterval


		// ==================================================
		/// <summary>
		/// Used to get and set the value of the time in milleseconds
		/// we'll use during mouse movemement events as a delay
		/// before we pop the Mouse Move Hover Timer event.  Setting
		/// is fine anytime, but has immediate effect, so it really
		/// will most probably only be set by the control user 
		/// before the control even gets displayed.
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// We throw this if the value is too small (less than 50).
		/// </exception>
// ..................................................
		internal int
		MouseHoverInterval
		{
			// Default is 1000 ms, with the same 50 ms minimum as MouseMoveInterval.
			get {  return( m_MouseHoverPopInterval );  }
			set
			{
				// nothing to do if nothing changed...
				if (m_MouseHoverPopInterval == value)
					return;

				// the interval has to be a minimal size or else
				// throw an exception up to the caller; this also
				// rules out -1 (infinite) and zero, since with
				// either of them the event would never be called
				if (value < 50)
					throw( new ArgumentOutOfRangeException() );

				// update the member value
				m_MouseHoverPopInterval = value;

				// this will take effect the next time we start
				m_MouseMoveHoverTimer.Interval = m_MouseHoverPopInterval;
			}
		} // MouseHoverInterval



		// ==================================================
// ..................................................
		private AlnonixUserControl m_thisControl;
		/// <summary>
		/// Defaults to true, and the constructor always overwrites it with the caller's value.
		/// </summary>
		private bool m_fCompositeWindow = true;

	/// <summary>
	/// Windows Forms timers tick on the UI thread, so the handlers can touch the control directly.
	/// </summary>
	internal Timer m_MouseMoveTimer = new Timer();
	internal int m_MousePopInterval = 500;

	internal Timer m_MouseMoveHoverTimer = new Timer();
	internal int m_MouseHoverPopInterval = 1000;

		/// <summary>
		/// m_fEntered and m_fHoverSent together stop duplicate Enter and Hover events during one
		/// visit.
		/// </summary>
		internal bool m_fEntered=false;
		internal bool m_fHoverSent=false;

	}  // IOwnerControlImplementationClass class
	//* class IOwnerControlImplementationClass	
} //* Alnonix.Controls namespace

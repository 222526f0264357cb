using System;
using System.Windows.Forms;

namespace Alnonix.Controls
{
	/// <summary>
	/// The IOwnerControl interface contains the owner
	/// control definition that the inside classes can
	/// then use, rather than be dependent upon the
	/// specific control class definition, reducing
	/// interdependence.
	/// </summary>
	internal interface IOwnerControl
	{
		/// <summary>
		/// These are called by the implementation and capture classes so the owner's own key
		/// handling runs before or instead of the public events.
		/// </summary>
		void OnKeyDown(System.Windows.Forms.KeyEventArgs ke);
		void OnKeyPress(System.Windows.Forms.KeyPressEventArgs ke);
		void OnKeyUp(System.Windows.Forms.KeyEventArgs ke);

		/// <summary>
		/// Each getter returns the owner's event delegate for that event, or null when nothing is
		/// subscribed; callers check for null before invoking.
		/// </summary>
		MouseEventHandler GetMouseMoveEv();
		MouseEventHandler GetMouseDownEv();
		MouseEventHandler GetMouseUpEv();
		MouseEventHandler GetMouseWheelEv();
		EventHandler GetMouseEnterEv();
		EventHandler GetMouseLeaveEv();
		EventHandler GetMouseHoverEv();
		MouseEventHandler GetMouseClickEv();
		MouseEventHandler GetMouseDoubleClickEv();
		/// <summary>
		/// Called once per timer expiry, before the matching public timer event is raised.
		/// </summary>
		void MouseMoveTimerPop(EventArgs e);
		void MouseMoveHoverTimerPop(EventArgs e);
		EventHandler GetMouseMoveTimerEv();
		EventHandler GetMouseMoveHoverTimerEv();


		void OnGotFocus(System.EventArgs e);
		void OnLostFocus(System.EventArgs e);
		void OnMouseCaptureChanged(System.EventArgs e);
		void OnHelpRequested(HelpEventArgs hlpev);

		/// <summary>
		/// Stands in for the base OnMouseLeave, which the helper cannot call directly.
		/// </summary>
		void LeavingControl();

	}
}

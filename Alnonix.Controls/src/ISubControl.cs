using System;
using System.Drawing;
using System.Windows.Forms;

namespace Alnonix.Controls
{
	/// <summary>
	/// Marks a child window of a composite AlnonixUserControl (scroll bars, panes, splitter)
	/// whose mouse input belongs to the owning control.
	/// </summary>
	internal interface ISubControl : IOwningControlBase
	{
	}

	/// <summary>
	/// Helper for the child windows of a composite control: each mouse event of the child is
	/// passed on to the owning control, with the point moved into the owner's client
	/// coordinates, so the owner does all hit-testing.
	/// </summary>
	internal class ISubControlImplementationClass
	{
		private Control m_subControl;
		private AlnonixUserControl m_owningControl;

		internal ISubControlImplementationClass(Control subControl, AlnonixUserControl owningControl)
		{
			m_subControl = subControl;
			m_owningControl = owningControl;
		}

		// The event as the owner sees it: same buttons, clicks and delta, owner client point.
		private static MouseEventArgs OwnerArgs(Control sub, AlnonixUserControl owner, MouseEventArgs e)
		{
			Point pt = HelperFunctions.PointWW(sub, owner, e.Location);
			return new MouseEventArgs(e.Button, e.Clicks, pt.X, pt.Y, e.Delta);
		}

		// The static helpers serve child windows whose events the owner handles itself. A child
		// that is an ISubControl already forwards its input through its own helper (the
		// instance methods), so it is not forwarded twice.
		internal static void OnMouseMove(Control sub, AlnonixUserControl owner, MouseEventArgs e)
		{
			if (!(sub is ISubControl)) Move(sub, owner, e);
		}

		internal static void OnMouseWheel(Control sub, AlnonixUserControl owner, MouseEventArgs e)
		{
			if (!(sub is ISubControl)) Wheel(sub, owner, e);
		}

		internal static void OnMouseEnter(Control sub, AlnonixUserControl owner, EventArgs e)
		{
			if (!(sub is ISubControl)) (owner as IOwnerControl).CallMouseEnter(e);
		}

		internal static void OnMouseLeave(Control sub, AlnonixUserControl owner, EventArgs e)
		{
			if (!(sub is ISubControl)) (owner as IOwnerControl).CallMouseLeave(e);
		}

		internal static void OnMouseHover(Control sub, AlnonixUserControl owner, EventArgs e)
		{
			if (!(sub is ISubControl)) (owner as IOwnerControl).CallMouseHover(e);
		}

		private static void Move(Control sub, AlnonixUserControl owner, MouseEventArgs e)
		{
			(owner as IOwnerControl).CallMouseMove(OwnerArgs(sub, owner, e));
		}

		private static void Wheel(Control sub, AlnonixUserControl owner, MouseEventArgs e)
		{
			(owner as IOwnerControl).CallMouseWheel(OwnerArgs(sub, owner, e));
		}

		internal void OnMouseMove(MouseEventArgs e) { Move(m_subControl, m_owningControl, e); }
		internal void OnMouseWheel(MouseEventArgs e) { Wheel(m_subControl, m_owningControl, e); }
		internal void OnMouseEnter(EventArgs e) { (m_owningControl as IOwnerControl).CallMouseEnter(e); }
		internal void OnMouseLeave(EventArgs e) { (m_owningControl as IOwnerControl).CallMouseLeave(e); }
		internal void OnMouseHover(EventArgs e) { (m_owningControl as IOwnerControl).CallMouseHover(e); }

		internal void OnMouseDown(MouseEventArgs e)
		{
			(m_owningControl as IOwnerControl).CallMouseDown(OwnerArgs(m_subControl, m_owningControl, e));
		}

		internal void OnMouseUp(MouseEventArgs e)
		{
			(m_owningControl as IOwnerControl).CallMouseUp(OwnerArgs(m_subControl, m_owningControl, e));
		}

		internal void OnMouseClick(MouseEventArgs e)
		{
			(m_owningControl as IOwnerControl).CallMouseClick(OwnerArgs(m_subControl, m_owningControl, e));
		}

		internal void OnMouseDoubleClick(MouseEventArgs e)
		{
			(m_owningControl as IOwnerControl).CallMouseDoubleClick(OwnerArgs(m_subControl, m_owningControl, e));
		}
	}
}

/*
 * Draws the splitter bar of an SftTree and lets the user drag it to change the owner's
 * Splitter.Offset. Painting builds a paint strategy and runs it through StrategyRoutine, which
 * also handles mouse-move, mouse-down and double-click strategies. On hover the bar registers with
 * the owner's HoverState. A left press saves the current offset and registers capture callbacks
 * with the owner's CaptureState. While captured, each move sets a clamped offset and repositions
 * the owner's child windows. Releasing the starting button or pressing Escape clears the capture,
 * and the state-change callback raises the offset-changed event only when the offset differs from
 * the saved one.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.Drawing.Drawing2D;


using Alnonix.Controls;

namespace Alnonix.SftTreeNET
{
	[ToolboxItem(false)]
	internal class SplitterControlClass : Control, ISubControl, IOwningControl
	{
		/// <summary>
		/// The SftTree this bar belongs to; the offset limits, lock flag, hover state and capture
		/// state are all read from it.
		/// </summary>
		private SftTree			    m_OwningControl;

		/// <summary>
		/// Every mouse override below passes the event to this helper before calling the base
		/// handler.
		/// </summary>
		private ISubControlImplementationClass   ISubCtrl;

		/// <summary>
		/// X of the press inside the bar, subtracted from each captured mouse X so the grab point
		/// stays under the pointer; for example, pressing 3 pixels into the bar and moving to X 103
		/// gives an offset of 100 before clamping.
		/// </summary>
		private int				m_PixOffset;
		/// <summary>
		/// Offset at the moment of the press, compared when the capture ends to decide whether the
		/// change event fires.
		/// </summary>
		private int				m_origSplitterOffset;

		//--------------------------------------------------------------------
		// SplitterControlClass
		//--------------------------------------------------------------------
		internal SplitterControlClass(SftTree OwningControl)
		{
			m_OwningControl = OwningControl;

			ISubCtrl = new ISubControlImplementationClass(this, m_OwningControl);

			// Opaque together with AllPaintingInWmPaint and the empty OnPaintBackground means
			// OnPaint alone covers the whole surface with no erase step; Selectable false keeps
			// the bar out of keyboard focus.
			SetStyle(ControlStyles.ResizeRedraw,            true);
			SetStyle(ControlStyles.DoubleBuffer,            false);
			SetStyle(ControlStyles.OptimizedDoubleBuffer,   false);
			SetStyle(ControlStyles.UserMouse,               true);
			SetStyle(ControlStyles.UserPaint,               true);
			SetStyle(ControlStyles.AllPaintingInWmPaint,    true);
			SetStyle(ControlStyles.Selectable,              false);
			SetStyle(ControlStyles.Opaque,                  true);
			SetStyle(ControlStyles.SupportsTransparentBackColor,  true);
			SetStyle(ControlStyles.StandardClick,           true);
			SetStyle(ControlStyles.StandardDoubleClick,     true);
		}
		//--------------------------------------------------------------------
		// Dispose
		//--------------------------------------------------------------------
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
		//--------------------------------------------------------------------
		// IOwningControl.OwningControl
		//--------------------------------------------------------------------
		[Browsable(false)]
		SftTree IOwningControl.OwningControl
		{
			get
			{
				return m_OwningControl;
			}
		}
		private SftTree OwningControl
		{
			get
			{
				return m_OwningControl;
			}
		}
		//--------------------------------------------------------------------
		// Alnonix.Controls.IOwningControlBase.OwningControl
		//--------------------------------------------------------------------
		[Browsable(false)]
		Alnonix.Controls.AlnonixUserControl Alnonix.Controls.IOwningControlBase.OwningControl
		{
			get
			{
				return m_OwningControl;
			}
		}
		//--------------------------------------------------------------------
		// OnPaint
		//--------------------------------------------------------------------
		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);
			
			// Painting goes through StrategyRoutine, the same routine that handles mouse
			// strategies, limited to the clip rectangle.
			StrategyClass strat = StrategyClass.StrategyPaint(pe.Graphics, OwningControl, this, pe.ClipRectangle);
			StrategyRoutine(strat);
		}
		//--------------------------------------------------------------------
		// OnPaintBackground
		//--------------------------------------------------------------------
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}
		//--------------------------------------------------------------------
		// GetEnabled
		//--------------------------------------------------------------------
		bool GetEnabled()
		{
			// A locked splitter is treated like a disabled owner for mouse input.
			return OwningControl.Enabled && !OwningControl.Splitter.Locked;
		}
		//--------------------------------------------------------------------
		// OnMouseMove
		//--------------------------------------------------------------------
		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			ISubCtrl.OnMouseMove(e);
			base.OnMouseMove(e);
		}
		//--------------------------------------------------------------------
		// OnMouseWheel
		//--------------------------------------------------------------------
		protected override void OnMouseWheel(System.Windows.Forms.MouseEventArgs e)
		{
			ISubCtrl.OnMouseWheel(e);
			base.OnMouseWheel (e);
		}
		//--------------------------------------------------------------------
		// OnMouseEnter
		//--------------------------------------------------------------------
		protected override void OnMouseEnter(EventArgs e)
		{
			ISubCtrl.OnMouseEnter(e);
			base.OnMouseEnter (e);
		}
		//--------------------------------------------------------------------
		// OnMouseLeave
		//--------------------------------------------------------------------
		protected override void OnMouseLeave(EventArgs e)
		{
			ISubCtrl.OnMouseLeave(e);
			base.OnMouseLeave (e);
		}
		//--------------------------------------------------------------------
		// OnMouseHover
		//--------------------------------------------------------------------
		protected override void OnMouseHover(EventArgs e)
		{
			ISubCtrl.OnMouseHover(e);
			base.OnMouseHover (e);
		}
		//--------------------------------------------------------------------
		// OnMouseDown
		//--------------------------------------------------------------------
		protected override void OnMouseDown(MouseEventArgs e)
		{
			ISubCtrl.OnMouseDown(e);
			base.OnMouseDown (e);
		}
		//--------------------------------------------------------------------
		// OnMouseUp
		//--------------------------------------------------------------------
		protected override void OnMouseUp(MouseEventArgs e)
		{
			ISubCtrl.OnMouseUp(e);
			base.OnMouseUp (e);
		}
		//--------------------------------------------------------------------
		// OnMouseClick
		//--------------------------------------------------------------------
		protected override void OnMouseClick(MouseEventArgs e)
		{
			ISubCtrl.OnMouseClick(e);
			base.OnMouseClick (e);
		}
		//--------------------------------------------------------------------
		// OnMouseDoubleClick
		//--------------------------------------------------------------------
		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			ISubCtrl.OnMouseDoubleClick(e);
			base.OnMouseDoubleClick (e);
		}

		//--------------------------------------------------------------------
		// SplitterBar_OnHoverStateChangeCallback
		//--------------------------------------------------------------------
		void SplitterBar_OnHoverStateChangeCallback(object HoverObject, 
			object HoverObjectID)
		{
			// Repaints only this bar, not its child controls, so the hover look updates.
			Invalidate(false);
		}
		//--------------------------------------------------------------------
		// SplitterBar_OnCaptureStateChangeCallback
		//--------------------------------------------------------------------
		protected void SplitterBar_OnCaptureStateChangeCallback(object CaptureObject, 
			object CaptureObjectID)
		{
			Invalidate(false);
			// Pressing and releasing without moving leaves the offset equal to the saved value, so
			// no event is raised.
			if (m_origSplitterOffset != OwningControl.Splitter.Offset)
			{
				OwningControl.CallSplitterOffsetChanged(new EventArgs());
			}
		}
		//--------------------------------------------------------------------
		// SplitterBar_OnCaptureMouseMove
		//--------------------------------------------------------------------
		protected void SplitterBar_OnCaptureMouseMove(object CaptureObject, 
			object CaptureObjectID, MouseEventArgs me)
		{
			Point pt = me.Location;

			int NewOffset = pt.X - m_PixOffset;

			// The maximum is applied before the minimum, so the minimum wins if the two overlap;
			// with Min 20 and Max 300, a raw 350 becomes 300 and a raw -5 becomes 20.
			NewOffset = Math.Min(OwningControl.Splitter.MaxOffset, NewOffset);
			NewOffset = Math.Max(OwningControl.Splitter.MinOffset, NewOffset);

			OwningControl.Splitter.Offset = NewOffset;
			// Forces the owner to repaint immediately before its child windows are moved to the
			// new offset.
			OwningControl.Update();

			OwningControl.RepositionChildWindows();
		}
		//--------------------------------------------------------------------
		// SplitterBar_OnCaptureMouseUp
		//--------------------------------------------------------------------
		protected void SplitterBar_OnCaptureMouseUp(object CaptureObject, object CaptureObjectID, 
			MouseEventArgs me)
		{
			// Only releasing the button that started the capture ends it; other buttons are
			// ignored.
			if (me.Button == OwningControl.CaptureState.CaptureButton)
			{
				OwningControl.CaptureState.ClearCaptureObject();
			}
		}
		//--------------------------------------------------------------------
		// SplitterBar_OnCaptureKeyDown
		//--------------------------------------------------------------------
		protected void SplitterBar_OnCaptureKeyDown(object CaptureObject, object CaptureObjectID,  
			KeyEventArgs ke)
		{
			// Escape ends the capture as well, which also runs the state-change callback.
			if (ke.KeyCode == Keys.Escape)
			{
				OwningControl.CaptureState.ClearCaptureObject();
			}
		}
		//--------------------------------------------------------------------
		// StrategyRoutine
		//--------------------------------------------------------------------
		internal bool StrategyRoutine(StrategyClass strat)
		{
			// For mouse strategies, a point outside the bar returns false so the event is left to
			// others; inside a disabled or locked bar it returns true, which consumes the event
			// without acting.
			if (strat.IsMouseEvent)
			{
				if (!ClientRectangle.Contains(strat.pt))
				{
					return false;
				}
				if (!GetEnabled())
				{
					return true;
				}
			}

			if (strat.reason == StrategyReasonEnum.Paint)
			{
				// The themed path draws a normal-state trackbar thumb; otherwise the bar is filled
				// with a horizontal highlight-to-shadow gradient.
				if (OwningControl.UseThemes &&
					 System.Windows.Forms.VisualStyles.VisualStyleRenderer.IsSupported)
				{
					System.Windows.Forms.VisualStyles.TrackBarThumbState state = 
						System.Windows.Forms.VisualStyles.TrackBarThumbState.Normal;
					TrackBarRenderer.DrawHorizontalThumb(strat.g, ClientRectangle, state);
				}
				else
				{
					LinearGradientBrush lgb = new LinearGradientBrush(ClientRectangle,
						SystemColors.ButtonHighlight, SystemColors.ButtonShadow, LinearGradientMode.Horizontal);
					strat.g.FillRectangle(lgb, ClientRectangle);
				}
			}
			else if (strat.reason == StrategyReasonEnum.MouseMove)
			{
				if (ClientRectangle.Contains(strat.pt))
				{
					// Clears the owner's fly-by object; the splitter cursor and hover registration
					// are applied only while the splitter is unlocked.
					OwningControl.FlybyObject = null;
					if (!OwningControl.Splitter.Locked)
					{
						strat.HoverCursor = m_Cursor;
						OwningControl.HoverState.RegisterHoverObject(this, null, new HoverObject_OnStateChangeCallback(SplitterBar_OnHoverStateChangeCallback));
					}
					return true;
				}
			}
			else if (strat.reason == StrategyReasonEnum.MouseDown || strat.reason == StrategyReasonEnum.MouseDoubleClick)
			{
				// Only the left button on an unlocked bar starts a drag; a double-click starts one
				// the same way as a press.
				if (ClientRectangle.Contains(strat.pt) && strat.evArgs.Button == MouseButtons.Left && !OwningControl.Splitter.Locked)
				{
					m_PixOffset = strat.pt.X;

					// The bar's client rectangle is mapped through the containing control to
					// screen coordinates and then into the owner's client coordinates, which is
					// the rectangle the capture is registered with.
					Rectangle rCapture = strat.ContainingControl.RectangleToScreen(ClientRectangle);
					rCapture = OwningControl.RectangleToClient(rCapture);

					// Baseline read by the state-change callback once the capture ends.
					m_origSplitterOffset = OwningControl.Splitter.Offset;

					// The owner holds the capture and calls back into this bar for moves, button
					// release, key presses and capture state changes.
					OwningControl.CaptureState.RegisterCaptureObject(OwningControl, this, null, 
						strat.reason, strat.evArgs.Button,
						rCapture, Point.Empty, null, 
						new CaptureObject_OnMouseMoveCallback(this.SplitterBar_OnCaptureMouseMove), 
						new CaptureObject_OnMouseUpCallback(this.SplitterBar_OnCaptureMouseUp), 
						new CaptureObject_OnKeyDownCallback(this.SplitterBar_OnCaptureKeyDown), null, null,
						new CaptureObject_OnStateChangeCallback(this.SplitterBar_OnCaptureStateChangeCallback));

					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Loaded once from an embedded resource and shared by every splitter bar.
		/// </summary>
		static Cursor	m_Cursor = 
			HelperFunctions.LoadCursor(Assembly.GetExecutingAssembly(), 
			"Alnonix.SftTreeNET.Images.CursorVSplit.cur");
	}
}

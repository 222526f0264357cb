using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Alnonix.Controls
{
	/// <summary>
	/// The tooltip (or scroll tip) settings of a control and the tip it shows: ShowOnlyIfClipped
	/// (Default) shows a ToolTipWindow over a clipped cell painting its full content;
	/// UseWindowsToolTipControl, Rectangle and Balloon show the Windows tooltip control with an
	/// icon, a title and a text.
	/// </summary>
	[ToolboxItem(false)]
	[TypeConverter(typeof(ToolTipClassConverter))]
	[Description("An instance of the ToolTipClass class defines the tooltips (or scroll tips) of a control.")]
	public class ToolTipClass : IOwningControlBase
	{
		private AlnonixUserControl m_OwningControl;
		private ToolTipAppearanceEnum m_Style;
		private string m_ToolTipTitle = "";
		private ToolTipIcon m_ToolTipIcon = ToolTipIcon.None;
		private bool m_fShowAlways = false;
		private PositionEnum m_Position = PositionEnum.BelowOrRight;

		private ToolTipWindow m_Window;
		private ToolTip m_WindowsToolTip;
		private CellBaseClass m_Cell;
		private Size m_Hint;
		private Rectangle m_AreaCovered = Rectangle.Empty;

		internal ToolTipClass(AlnonixUserControl OwningControl, UsageEnum usage)
		{
			m_OwningControl = OwningControl;
			m_Style = usage == UsageEnum.ToolTip ? ToolTipAppearanceEnum.Default : ToolTipAppearanceEnum.Rectangle;
		}

		[Description("The control owning this object.")]
		AlnonixUserControl IOwningControlBase.OwningControl
		{
			get { return m_OwningControl; }
		}

		[SaveProps, Category("Appearance"), Description("Defines how the tip is shown.")]
		public ToolTipAppearanceEnum Style
		{
			get { return m_Style; }
			set { m_Style = value; }
		}

		[SaveProps, Category("Appearance"), DefaultValue(""), Description("The title shown in the tip.")]
		public string ToolTipTitle
		{
			get { return m_ToolTipTitle; }
			set { m_ToolTipTitle = value; }
		}

		[SaveProps, Category("Appearance"), DefaultValue(ToolTipIcon.None), Description("The icon shown in the tip.")]
		public ToolTipIcon ToolTipIcon
		{
			get { return m_ToolTipIcon; }
			set { m_ToolTipIcon = value; }
		}

		[SaveProps, Category("Behavior"), DefaultValue(false), Description("Defines whether the tip is always shown.")]
		public bool ShowAlways
		{
			get { return m_fShowAlways; }
			set { m_fShowAlways = value; }
		}

		[SaveProps, Category("Appearance"), DefaultValue(PositionEnum.BelowOrRight), Description("The side of the scroll bar where the scroll tip is shown.")]
		public PositionEnum Position
		{
			get { return m_Position; }
			set { m_Position = value; }
		}

		/// <summary>
		/// A tip is showing.
		/// </summary>
		internal bool HaveToolTip
		{
			get { return m_Window != null || m_WindowsToolTip != null; }
		}

		/// <summary>
		/// The owner-client rectangle covered by a tip shown over a cell.
		/// </summary>
		internal Rectangle AreaCovered
		{
			get { return m_AreaCovered; }
		}

		/// <summary>
		/// Shows a tip for a cell: over the cell (screenPt, size), painting the cell's content in
		/// hint, or the Windows tooltip control below the cell's screen rectangle.
		/// </summary>
		internal void Show(CellBaseClass cell, Point screenPt, Size size, Size hint, Rectangle screenCellRect,
			ToolTipAppearanceEnum style, ToolTipIcon icon, string title, string text)
		{
			Hide();
			if (style != ToolTipAppearanceEnum.ShowOnlyIfClipped)
			{
				Show(new Point(screenPt.X, screenCellRect.Bottom), style, icon, title, text);
				return;
			}
			m_Cell = cell;
			m_Hint = hint;
			m_AreaCovered = m_OwningControl.RectangleToClient(new Rectangle(screenPt, size));
			m_Window = ToolTipWindow.Create(ToolTipAppearanceEnum.Rectangle, m_OwningControl, ArrowLocationEnum.TopLeft, screenPt, size);
			m_Window.ToolTipPaint += new ToolTipPaintHandler(Window_ToolTipPaint);
			m_Window.Show();
		}

		/// <summary>
		/// Shows the Windows tooltip control with the text at a screen point.
		/// </summary>
		internal void Show(Point screenPt, ToolTipAppearanceEnum style, ToolTipIcon icon, string title, string text)
		{
			Hide();
			m_WindowsToolTip = new ToolTip();
			m_WindowsToolTip.IsBalloon = style == ToolTipAppearanceEnum.Balloon;
			m_WindowsToolTip.ToolTipIcon = icon;
			m_WindowsToolTip.ToolTipTitle = title;
			m_WindowsToolTip.Show(text, m_OwningControl, m_OwningControl.PointToClient(screenPt));
		}

		internal void Hide()
		{
			if (m_Window != null)
			{
				m_Window.Hide();
				m_Window.Dispose();
				m_Window = null;
			}
			if (m_WindowsToolTip != null)
			{
				m_WindowsToolTip.Hide(m_OwningControl);
				m_WindowsToolTip.Dispose();
				m_WindowsToolTip = null;
			}
			m_Cell = null;
			m_AreaCovered = Rectangle.Empty;
		}

		private void Window_ToolTipPaint(object sender, ToolTipPaintEventArgs e)
		{
			if (m_Cell != null)
				m_Cell.Paint(e.e.Graphics, new Rectangle(Point.Empty, m_Hint), true, null);
		}
	}
}

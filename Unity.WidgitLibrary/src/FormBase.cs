using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Forms;
using TabControl = Crownwood.DotNetMagic.Controls.TabControl;

namespace Unity.WidgitLibrary
{
	/// <summary>
	/// Base of the program's forms and dialogs: drawn in the chosen visual style, on a gradient
	/// background unless a subclass turns that off.
	/// </summary>
	public class FormBase : DotNetMagicForm
	{
		/// <summary>
		/// Whether the background runs from white at the top to the style's back colour at the bottom;
		/// when false the form is filled with its back colour alone.
		/// </summary>
		protected bool _useGradientBackground = true;

		public FormBase()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
		}

		/// <summary>
		/// Restyles the form and every tab control on it.
		/// </summary>
		public override VisualStyle Style
		{
			get { return base.Style; }
			set
			{
				base.Style = value;
				ApplyStyle(Controls, value);
				Invalidate(true);
			}
		}

		private static void ApplyStyle(Control.ControlCollection controls, VisualStyle style)
		{
			foreach (Control control in controls)
			{
				if (control is TabControl)
					((TabControl)control).Style = style;
				ApplyStyle(control.Controls, style);
			}
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			Rectangle area = ClientRectangle;
			if (!_useGradientBackground || area.Width == 0 || area.Height == 0)
			{
				base.OnPaintBackground(e);
				return;
			}
			using (Brush brush = new LinearGradientBrush(area, SystemColors.Window, BackColor, LinearGradientMode.Vertical))
				e.Graphics.FillRectangle(brush, area);
		}
	}
}

using System.Drawing;
using System.Drawing.Drawing2D;
using XPTable.Renderers;

namespace Unity.TimeboxerApp.GUI
{
    /// <summary>
    /// Header look of the program's tables, and the text colours of their cells: one for cells the
    /// user may edit, one for those shown only.
    /// </summary>
    public class CustomListHeaderRenderer : HeaderRenderer
    {
        public static Color CellEditableColor
        {
            get { return Color.Navy; }
        }

        public static Color CellNotEditableColor
        {
            get { return Color.DimGray; }
        }

        public override void PaintBackground(Graphics g, Rectangle bounds)
        {
            using (Brush brush = new LinearGradientBrush(bounds, SystemColors.Window, SystemColors.Control, LinearGradientMode.Vertical))
                g.FillRectangle(brush, bounds);
            g.DrawLine(SystemPens.ControlDark, bounds.Left, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
            g.DrawLine(SystemPens.ControlDark, bounds.Right - 1, bounds.Top + 3, bounds.Right - 1, bounds.Bottom - 4);
        }
    }
}

// Stand-in for Crownwood.DotNetMagic's DotNetMagicForm, the styled base form of the outside
// docking/forms library, written from this program's callers: a plain WinForms Form whose
// Style sets the colours it is drawn in.
using System.Drawing;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Common;

namespace Crownwood.DotNetMagic.Forms
{
    public class DotNetMagicForm : Form
    {
        private VisualStyle _style = VisualStyle.IDE;

        /// <summary>The look of the form: setting it repaints the form in that style's colours.</summary>
        public virtual VisualStyle Style
        {
            get { return _style; }
            set
            {
                _style = value;
                BackColor = StyleColors.Back(value);
            }
        }
    }
}

namespace Crownwood.DotNetMagic.Common
{
    /// <summary>The look the library's forms and controls are drawn in.</summary>
    public enum VisualStyle
    {
        IDE,
        Plain,
        Office2003,
    }

    /// <summary>The colours of each style: background, the strip behind the tabs, the selected tab.</summary>
    internal static class StyleColors
    {
        public static Color Back(VisualStyle s)
        {
            return s == VisualStyle.Office2003 ? Color.FromArgb(227, 239, 255) : SystemColors.Control;
        }

        public static Color Strip(VisualStyle s)
        {
            switch (s)
            {
                case VisualStyle.Office2003: return Color.FromArgb(191, 219, 255);
                case VisualStyle.IDE: return SystemColors.ControlDark;
                default: return SystemColors.Control;
            }
        }

        public static Color Selected(VisualStyle s)
        {
            return s == VisualStyle.IDE ? SystemColors.Control : SystemColors.Window;
        }
    }
}

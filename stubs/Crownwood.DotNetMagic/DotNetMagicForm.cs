// Stand-in for Crownwood.DotNetMagic's DotNetMagicForm, the styled base form of the outside
// docking/forms library, written from this program's callers: a plain WinForms Form.
using System.Windows.Forms;

namespace Crownwood.DotNetMagic.Forms
{
    public class DotNetMagicForm : Form
    {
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
}

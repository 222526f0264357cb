using System.Drawing;
using System.Windows.Forms;

namespace Unity.WidgitLibrary
{
	/// <summary>
	/// Base of the program's user controls.
	/// </summary>
	public class CtrlBase : UserControl
	{
		public Color DisabledBackColor
		{
			get { return WidgitColours.Disabled; }
		}
	}
}

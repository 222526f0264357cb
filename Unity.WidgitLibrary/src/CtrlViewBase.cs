using System.Drawing;
using Unity.MVC;

namespace Unity.WidgitLibrary
{
	/// <summary>
	/// Base of the program's views: an MVC view control with the widgit colours.
	/// </summary>
	public class CtrlViewBase : CtrlView
	{
		public Color DisabledBackColor
		{
			get { return WidgitColours.Disabled; }
		}

		public Color EnabledBackColor
		{
			get { return WidgitColours.Enabled; }
		}
	}
}

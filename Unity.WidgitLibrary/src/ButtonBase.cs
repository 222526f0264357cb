using System.Windows.Forms;

namespace Unity.WidgitLibrary
{
	/// <summary>
	/// Adds nothing to Button, so it behaves exactly like Button.
	/// </summary>
	public class ButtonBase : Button
	{
	}
}

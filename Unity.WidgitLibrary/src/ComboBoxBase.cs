using System.Windows.Forms;

namespace Unity.WidgitLibrary
{
	/// <summary>
	/// Adds nothing to ComboBox, so it behaves exactly like ComboBox.
	/// </summary>
	public class ComboBoxBase : ComboBox
	{
	}
}

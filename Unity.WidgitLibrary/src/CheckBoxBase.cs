using System.ComponentModel;
using System.Windows.Forms;

namespace Unity.WidgitLibrary
{
	public class CheckBoxBase : CheckBox
	{
		/// <summary>
		/// The container must not be null; it is used unchecked.
		/// </summary>
		public CheckBoxBase(IContainer container)
		{
			// Joining the container ties this box's disposal to the container's.
			container.Add(this);
		}
	}
}

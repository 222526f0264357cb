using System.ComponentModel;
using System.Windows.Forms;

namespace Unity.WidgitLibrary
{
	public class RadioButtonBase : RadioButton
	{
		public RadioButtonBase(IContainer container)
		{
			container.Add(this);
		}
	}
}

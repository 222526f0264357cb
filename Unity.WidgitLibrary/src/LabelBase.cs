using System.ComponentModel;
using System.Windows.Forms;

namespace Unity.WidgitLibrary
{
	public class LabelBase : Label
	{
		public LabelBase(IContainer container)
		{
			container.Add(this);
		}
	}
}

using System.ComponentModel;
using System.Windows.Forms;

namespace Unity.WidgitLibrary
{
	public class GroupBoxBase : GroupBox
	{
		public GroupBoxBase(IContainer container)
		{
			container.Add(this);
		}
	}
}

using System.ComponentModel;
using System.Windows.Forms;

namespace Unity.WidgitLibrary
{
	public class PanelBase : Panel
	{
		public PanelBase(IContainer container)
		{
			container.Add(this);
		}
	}
}

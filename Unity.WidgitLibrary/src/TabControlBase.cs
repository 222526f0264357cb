using System.ComponentModel;
using Crownwood.DotNetMagic.Controls;

namespace Unity.WidgitLibrary
{
	public class TabControlBase : TabControl
	{
		public TabControlBase(IContainer container)
		{
			container.Add(this);
		}
	}
}

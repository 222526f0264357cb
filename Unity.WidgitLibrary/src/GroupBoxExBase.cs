using System.ComponentModel;
using CodeVendor.Controls;

namespace Unity.WidgitLibrary
{
	public class GroupBoxExBase : Grouper
	{
		public GroupBoxExBase(IContainer container)
		{
			container.Add(this);
		}
	}
}

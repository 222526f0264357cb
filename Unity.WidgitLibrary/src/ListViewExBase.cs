using System.ComponentModel;
using XPTable.Models;

namespace Unity.WidgitLibrary
{
	public class ListViewExBase : Table
	{
		public ListViewExBase(IContainer container)
		{
			container.Add(this);
		}
	}
}

using System.ComponentModel;
using System.Windows.Forms;

namespace Unity.WidgitLibrary
{
	public class ContextMenuStripBase : ContextMenuStrip
	{
		/// <summary>
		/// Not added to any container, so the caller must dispose it.
		/// </summary>
		public ContextMenuStripBase()
		{
		}

		/// <summary>
		/// The base constructor adds this strip to the container.
		/// </summary>
		public ContextMenuStripBase(IContainer container) : base(container)
		{
		}
	}
}

using System.ComponentModel;
using System.Windows.Forms;

namespace Unity.WidgitLibrary
{
	public class DatetimePickerBase : DateTimePicker
	{
		public DatetimePickerBase(IContainer container)
		{
			container.Add(this);
		}
	}
}

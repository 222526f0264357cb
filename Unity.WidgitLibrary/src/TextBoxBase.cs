using System.Windows.Forms;

namespace Unity.WidgitLibrary
{
	/// <summary>
	/// Text box that is switched between editable and read-only, showing which by its back colour.
	/// </summary>
	public class TextBoxBase : TextBox
	{
		private bool _isEditable = true;

		public bool IsEditable
		{
			get { return _isEditable; }
			set
			{
				_isEditable = value;
				ReadOnly = !value;
				BackColor = value ? WidgitColours.Enabled : WidgitColours.Disabled;
			}
		}
	}
}

using XPTable.Editors;
using XPTable.Events;

namespace Unity.TimeboxerApp.GUI.CustomComponents {
	/// <summary>
	/// Behaves exactly as XPTable's ComboBoxCellEditor; only the type name differs.
	/// </summary>
	internal class MoSCoWEditor : global::XPTable.Editors.ComboBoxCellEditor {
		/// <summary>
		/// Initializes a new instance of the MoSCoWEditor class.
		/// </summary>
		public MoSCoWEditor() {}
	}
}

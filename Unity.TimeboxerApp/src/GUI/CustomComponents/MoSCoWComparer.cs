/*
 * Sorts XPTable cells by the text of each cell's Tag, with null cells placed before any non-null
 * cell.
 */
using System.Windows.Forms;
using XPTable.Models;
using XPTable.Sorting;

namespace Unity.TimeboxerApp.GUI.CustomComponents {
	internal class MoSCoWComparer : ComparerBase {
		public MoSCoWComparer(TableModel tableModel, int column, SortOrder sortOrder) :
			base(tableModel, column, sortOrder) {
		}

		public override int Compare(object a, object b) {
			Cell cellA = (Cell)a;
			Cell cellB = (Cell)b;

			// Handle null cells
			if ((cellA == null) && (cellB == null)) {
				return 0;
			} else if (cellA == null) {
				return -1;
			} else if (cellB == null) {
				return 1;
			}
			// Compares the Tag text, not the displayed cell text.
			return cellA.Tag.ToString().CompareTo(cellB.Tag.ToString());
		}
	}
}

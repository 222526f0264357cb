using System;
using System.Drawing;
using System.Windows.Forms;
using Alnonix.Controls;

namespace Alnonix.SftTreeNET
{
	/// <summary>
	/// Semi-transparent pop-up showing the header cell of a column while the column is being
	/// reordered.
	/// </summary>
	internal class DragImage : PopupWindow
	{
		private CellClass m_Cell;

		internal DragImage(SftTree owningControl, CellClass cell) : base(owningControl, true, false)
		{
			m_Cell = cell;
			Size = new Size(owningControl.Columns[cell.ColumnIndex].Width, cell.OwningItem.RealHeight);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			m_Cell.Paint(e.Graphics, new Rectangle(Point.Empty, Size), true, null);
		}
	}

	/// <summary>
	/// Thin full-height pop-up marking where a reordered column will be inserted.
	/// </summary>
	internal class DragBar : PopupWindow
	{
		internal DragBar(SftTree owningControl, int height) : base(owningControl, true, false)
		{
			Size = new Size(2, height);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.FillRectangle(SystemBrushes.Highlight, new Rectangle(Point.Empty, Size));
		}
	}
}

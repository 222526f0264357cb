// Stand-in for the events, cell editors, sorting comparers and header renderer of the outside
// XPTable library, written from this program's callers only, with plain WinForms controls.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using XPTable.Models;

namespace XPTable.Events
{
    public delegate void CellEventHandler(object sender, CellEventArgs e);

    public enum CellEventType { ValueChanged }

    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(Cell cell, int column, CellEventType eventType)
        {
            Cell = cell;
            Column = column;
            EventType = eventType;
        }

        public Cell Cell { get; private set; }

        /// <summary>Index of the cell's column in the table's ColumnModel.</summary>
        public int Column { get; private set; }

        public CellEventType EventType { get; private set; }
    }
}

namespace XPTable.Editors
{
    /// <summary>A control the table lays over a cell to edit its text in place.</summary>
    public abstract class CellEditor
    {
        protected CellEditor(Control control) { Control = control; }

        public Control Control { get; private set; }

        public virtual string Text { get { return Control.Text; } set { Control.Text = value; } }
    }

    public class TextCellEditor : CellEditor
    {
        public TextCellEditor() : base(new TextBox()) { }
    }

    /// <summary>Edits a cell by choosing one of <see cref="Items"/>.</summary>
    public class ComboBoxCellEditor : CellEditor
    {
        public ComboBoxCellEditor() : base(new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }) { }

        public ComboBox.ObjectCollection Items { get { return ((ComboBox)Control).Items; } }

        public override string Text
        {
            get { return Control.Text; }
            set { ((ComboBox)Control).SelectedIndex = ((ComboBox)Control).FindStringExact(value); }
        }
    }
}

namespace XPTable.Sorting
{
    /// <summary>Compares two cells of one column; the table orders rows by it.</summary>
    public abstract class ComparerBase : IComparer
    {
        private readonly int _column;
        private readonly SortOrder _sortOrder;

        protected ComparerBase(TableModel tableModel, int column, SortOrder sortOrder)
        {
            _column = column;
            _sortOrder = sortOrder;
        }

        public abstract int Compare(object a, object b);

        /// <summary>Compares the rows' cells of the column (null where a row has none), reversed when descending.</summary>
        internal int CompareRows(Row a, Row b)
        {
            int result = Compare(_column < a.Cells.Count ? a.Cells[_column] : null, _column < b.Cells.Count ? b.Cells[_column] : null);
            return _sortOrder == SortOrder.Descending ? -result : result;
        }
    }

    internal class TextComparer : ComparerBase
    {
        public TextComparer(TableModel tableModel, int column, SortOrder sortOrder) : base(tableModel, column, sortOrder) { }

        public override int Compare(object a, object b)
        {
            return string.Compare(a == null ? null : ((Cell)a).Text, b == null ? null : ((Cell)b).Text, StringComparison.CurrentCulture);
        }
    }
}

namespace XPTable.Renderers
{
    /// <summary>Paints a table's column headers; derive to change their look.</summary>
    public class HeaderRenderer
    {
        public virtual void PaintHeader(Graphics g, Rectangle bounds, Column column, Font font)
        {
            PaintBackground(g, bounds);
            TextRenderer.DrawText(g, column.Text, font, Rectangle.Inflate(bounds, -3, 0), SystemColors.ControlText,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
        }

        public virtual void PaintBackground(Graphics g, Rectangle bounds)
        {
            g.FillRectangle(SystemBrushes.Control, bounds);
            ControlPaint.DrawBorder3D(g, bounds, Border3DStyle.RaisedInner);
        }
    }
}

namespace XPTable.Properties
{
    // Only the target of a using alias in the program; a namespace exists once it holds a type.
    internal static class NamespaceMarker { }
}

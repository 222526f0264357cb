// Stand-in for the Table control of the outside XPTable library, written from this program's
// callers only: a plain WinForms control that paints a header (through its header renderer) and
// the rows and cells of its TableModel in the columns of its ColumnModel, selects rows, edits
// editable cells in place and sorts by a column's comparer.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using XPTable.Editors;
using XPTable.Events;
using XPTable.Renderers;
using XPTable.Sorting;

namespace XPTable.Models
{
    public class Table : Control, ISupportInitialize
    {
        private readonly VScrollBar _scrollBar = new VScrollBar();
        private readonly ToolTip _toolTip = new ToolTip();
        private string _toolTipShown;
        private HeaderRenderer _headerRenderer = new HeaderRenderer();
        private string _noItemsText = "";
        private GridLines _gridLines;
        private SelectionStyle _selectionStyle;
        private int _focusColumn;
        private int _sortColumn = -1;
        private SortOrder _sortOrder = SortOrder.None;
        private CellEditor _editor;
        private Cell _editCell;
        private int _editColumn;

        public Table()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            ColumnModel = new ColumnModel { Table = this };
            TableModel = new TableModel { Table = this };
            _scrollBar.Dock = DockStyle.Right;
            _scrollBar.Visible = false;
            _scrollBar.ValueChanged += delegate { StopEditing(true); Invalidate(); };
            Controls.Add(_scrollBar);
        }

        /// <summary>
        /// This is raised here only when an in-place edit commits a changed text, whereas XPTable
        /// also raises it when code changes a cell's properties.
        /// </summary>
        public event CellEventHandler CellPropertyChanged;

        public ColumnModel ColumnModel { get; private set; }
        public TableModel TableModel { get; private set; }

        public HeaderRenderer HeaderRenderer
        {
            get { return _headerRenderer; }
            set { _headerRenderer = value ?? new HeaderRenderer(); Invalidate(); }
        }

        /// <summary>Shown in place of rows while the table has none.</summary>
        public string NoItemsText { get { return _noItemsText; } set { _noItemsText = value ?? ""; Invalidate(); } }

        public bool EnableToolTips { get; set; }
        public bool FullRowSelect { get; set; }
        public GridLines GridLines { get { return _gridLines; } set { _gridLines = value; Invalidate(); } }
        public SelectionStyle SelectionStyle { get { return _selectionStyle; } set { _selectionStyle = value; Invalidate(); } }

        /// <summary>Indices of the selected rows, ascending.</summary>
        public int[] SelectedIndicies
        {
            get { return Enumerable.Range(0, TableModel.Rows.Count).Where(i => TableModel.Rows[i].Selected).ToArray(); }
        }

        private int HeaderHeight { get { return Font.Height + 6; } }
        private int RowHeight { get { return Math.Max(Font.Height + 4, 18); } }
        private int VisibleRows { get { return Math.Max(1, (ClientSize.Height - HeaderHeight) / RowHeight); } }

        public void BeginInit() { }

        public void EndInit() { ModelChanged(); }

        /// <summary>Shows the rows and cells as they are now.</summary>
        public void EndUpdate() { ModelChanged(); }

        /// <summary>The index of the row at a point in client coordinates, or -1.</summary>
        public int RowIndexAt(Point p) { return RowIndexAt(p.X, p.Y); }

        public int RowIndexAt(int x, int y)
        {
            if (x < 0 || x >= ClientSize.Width || y < HeaderHeight || y >= ClientSize.Height) return -1;
            int index = _scrollBar.Value + (y - HeaderHeight) / RowHeight;
            return index < TableModel.Rows.Count ? index : -1;
        }

        private int ColumnIndexAt(int x)
        {
            for (int i = 0, left = 0; i < ColumnModel.Columns.Count; left += ColumnModel.Columns[i++].Width)
                if (x >= left && x < left + ColumnModel.Columns[i].Width) return i;
            return -1;
        }

        private Rectangle CellBounds(int row, int column)
        {
            int left = 0;
            for (int i = 0; i < column; i++) left += ColumnModel.Columns[i].Width;
            return new Rectangle(left, HeaderHeight + (row - _scrollBar.Value) * RowHeight, ColumnModel.Columns[column].Width, RowHeight);
        }

        private static Cell CellOf(Row row, int column)
        {
            return column >= 0 && column < row.Cells.Count ? row.Cells[column] : null;
        }

        /// <summary>Scrolls so that the row is in view.</summary>
        public void EnsureVisible(int index)
        {
            if (index < _scrollBar.Value) _scrollBar.Value = Math.Max(0, index);
            else if (index >= _scrollBar.Value + VisibleRows)
                _scrollBar.Value = Math.Min(_scrollBar.Maximum, index - VisibleRows + 1);
        }

        /// <summary>Orders the rows by one column, with the column's comparer or by cell text.</summary>
        public void Sort(int column, SortOrder sortOrder)
        {
            StopEditing(true);
            Type type = ColumnModel.Columns[column].Comparer;
            ComparerBase comparer = type == null ? new TextComparer(TableModel, column, sortOrder)
                : (ComparerBase)Activator.CreateInstance(type, TableModel, column, sortOrder);
            _sortColumn = column;
            _sortOrder = sortOrder;
            TableModel.Rows.Sort(comparer.CompareRows);
        }

        internal void ModelChanged()
        {
            int rows = TableModel.Rows.Count, visible = VisibleRows;
            _scrollBar.Maximum = Math.Max(0, rows - 1);
            _scrollBar.LargeChange = visible;
            if (_scrollBar.Value > Math.Max(0, rows - visible)) _scrollBar.Value = Math.Max(0, rows - visible);
            _scrollBar.Visible = rows > visible;
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ModelChanged();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (_scrollBar.Visible)
                _scrollBar.Value = Math.Max(0, Math.Min(_scrollBar.Maximum - _scrollBar.LargeChange + 1, _scrollBar.Value - e.Delta / 40));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            StopEditing(true);
            Focus();
            int column = ColumnIndexAt(e.X);
            if (e.Y < HeaderHeight)
            {
                if (e.Button == MouseButtons.Left && column >= 0)
                    Sort(column, column == _sortColumn && _sortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending);
                return;
            }
            int index = RowIndexAt(e.Location);
            if (index < 0) return;
            Row row = TableModel.Rows[index];
            bool toggle = (ModifierKeys & Keys.Control) != 0;
            // A single click on a row that is already selected edits the editable cell under it.
            if (e.Button == MouseButtons.Left && e.Clicks == 1 && !toggle && row.Selected && column >= 0)
            {
                Cell cell = CellOf(row, column);
                if (cell != null && row.Editable && cell.Editable && ColumnModel.Columns[column].Editable)
                {
                    EditCell(index, column);
                    return;
                }
            }
            if (!toggle) foreach (Row r in TableModel.Rows) r.Selected = false;
            row.Selected = !toggle || !row.Selected;
            _focusColumn = column;
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int index = RowIndexAt(e.Location);
            Cell cell = index < 0 ? null : CellOf(TableModel.Rows[index], ColumnIndexAt(e.X));
            string text = EnableToolTips && cell != null ? cell.ToolTipText : null;
            if (text != _toolTipShown)
            {
                _toolTipShown = text;
                _toolTip.SetToolTip(this, text);
            }
        }

        private void EditCell(int index, int column)
        {
            CellEditor editor = ColumnModel.Columns[column].Editor;
            if (editor == null) return;
            _editor = editor;
            _editCell = TableModel.Rows[index].Cells[column];
            _editColumn = column;
            editor.Text = _editCell.Text;
            editor.Control.Font = _editCell.Font ?? Font;
            editor.Control.Bounds = CellBounds(index, column);
            if (editor.Control.Parent != this) Controls.Add(editor.Control);
            editor.Control.Leave += Editor_Leave;
            editor.Control.Visible = true;
            editor.Control.Focus();
        }

        private void Editor_Leave(object sender, EventArgs e) { StopEditing(true); }

        /// <summary>Ends an edit in place; a changed value is stored and reported with ValueChanged.</summary>
        private void StopEditing(bool commit)
        {
            CellEditor editor = _editor;
            if (editor == null) return;
            _editor = null;
            editor.Control.Leave -= Editor_Leave;
            editor.Control.Visible = false;
            string text = editor.Text;
            if (commit && text != _editCell.Text)
            {
                _editCell.Text = text;
                OnCellPropertyChanged(new CellEventArgs(_editCell, _editColumn, CellEventType.ValueChanged));
            }
        }

        protected virtual void OnCellPropertyChanged(CellEventArgs e)
        {
            if (CellPropertyChanged != null) CellPropertyChanged(this, e);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (_editor != null && (keyData == Keys.Enter || keyData == Keys.Escape))
            {
                // Keys are pre-processed outside the window procedure, whose exceptions go to Application.ThreadException.
                try { StopEditing(keyData == Keys.Enter); }
                catch (Exception e) { Application.OnThreadException(e); }
                Focus();
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            int headerHeight = HeaderHeight, rowHeight = RowHeight, left = 0;
            foreach (Column column in ColumnModel.Columns)
            {
                _headerRenderer.PaintHeader(g, new Rectangle(left, 0, column.Width, headerHeight), column, Font);
                left += column.Width;
            }
            if (TableModel.Rows.Count == 0)
            {
                TextRenderer.DrawText(g, _noItemsText, Font, new Rectangle(0, headerHeight, ClientSize.Width, rowHeight * 2),
                    SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
                return;
            }
            for (int index = _scrollBar.Value, y = headerHeight; index < TableModel.Rows.Count && y < ClientSize.Height; index++, y += rowHeight)
            {
                Row row = TableModel.Rows[index];
                left = 0;
                for (int i = 0; i < ColumnModel.Columns.Count; left += ColumnModel.Columns[i++].Width)
                    PaintCell(g, row, CellOf(row, i), new Rectangle(left, y, ColumnModel.Columns[i].Width, rowHeight),
                        row.Selected && (FullRowSelect || i == _focusColumn));
                if (_gridLines == GridLines.Both)
                    g.DrawLine(SystemPens.ControlLight, 0, y + rowHeight - 1, left, y + rowHeight - 1);
            }
            if (_gridLines == GridLines.Both)
            {
                int bottom = Math.Min(ClientSize.Height, headerHeight + (TableModel.Rows.Count - _scrollBar.Value) * rowHeight);
                left = 0;
                foreach (Column column in ColumnModel.Columns)
                {
                    left += column.Width;
                    g.DrawLine(SystemPens.ControlLight, left - 1, headerHeight, left - 1, bottom);
                }
            }
        }

        private void PaintCell(Graphics g, Row row, Cell cell, Rectangle bounds, bool selected)
        {
            Color color = cell != null && !cell.ForeColor.IsEmpty ? cell.ForeColor : !row.ForeColor.IsEmpty ? row.ForeColor : ForeColor;
            if (selected && _selectionStyle == SelectionStyle.ListView)
            {
                g.FillRectangle(SystemBrushes.Highlight, bounds);
                color = SystemColors.HighlightText;
            }
            else if (selected)
                using (Brush tint = new SolidBrush(Color.FromArgb(60, SystemColors.Highlight)))
                    g.FillRectangle(tint, bounds);
            if (cell == null) return;
            Rectangle text = bounds;
            if (cell.Image != null)
            {
                int size = Math.Min(bounds.Height - 2, cell.Image.Height);
                g.DrawImage(cell.Image, bounds.X + 2, bounds.Y + (bounds.Height - size) / 2, size * cell.Image.Width / cell.Image.Height, size);
                text = Rectangle.FromLTRB(bounds.X + 4 + size, bounds.Y, bounds.Right, bounds.Bottom);
            }
            TextRenderer.DrawText(g, cell.Text, cell.Font ?? Font, text, color,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}

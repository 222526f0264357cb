// Stand-in for the models of the outside XPTable library (rows, cells, columns and their
// collections), written from this program's callers only.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using XPTable.Editors;

namespace XPTable.Models
{
    /// <summary>The rows a table shows.</summary>
    public class TableModel
    {
        public TableModel() { Rows = new RowCollection(this); }

        public RowCollection Rows { get; private set; }

        internal Table Table { get; set; }

        internal void Changed()
        {
            if (Table != null) Table.ModelChanged();
        }
    }

    /// <summary>The columns a table shows, left to right.</summary>
    public class ColumnModel
    {
        public ColumnModel() { Columns = new ColumnCollection(this); }

        public ColumnCollection Columns { get; private set; }

        internal Table Table { get; set; }

        internal void Changed()
        {
            if (Table != null) Table.ModelChanged();
        }
    }

    public abstract class Column
    {
        private string _text;
        private int _width = 75;
        private CellEditor _editor;

        protected Column() : this(null, 75) { }

        protected Column(string text, int width)
        {
            _text = text;
            _width = width;
            Editable = true;
        }

        internal ColumnModel Model { get; set; }

        public string Text { get { return _text; } set { _text = value; Changed(); } }

        public int Width { get { return _width; } set { _width = value; Changed(); } }

        /// <summary>Cells of this column are edited in place only when this, their row and the cell are editable.</summary>
        public bool Editable { get; set; }

        /// <summary>The editor used in place; by default the one this kind of column makes.</summary>
        public CellEditor Editor
        {
            get { return _editor ?? (_editor = CreateEditor()); }
            set { _editor = value; }
        }

        /// <summary>A <see cref="XPTable.Sorting.ComparerBase"/> type with the constructor
        /// (TableModel, int, SortOrder); null sorts by cell text.</summary>
        public Type Comparer { get; set; }

        protected virtual CellEditor CreateEditor() { return null; }

        private void Changed()
        {
            if (Model != null) Model.Changed();
        }
    }

    public class TextColumn : Column
    {
        public TextColumn() { }
        public TextColumn(string text) : base(text, 75) { }
        public TextColumn(string text, int width) : base(text, width) { }

        protected override CellEditor CreateEditor() { return new TextCellEditor(); }
    }

    public class ImageColumn : Column
    {
        public ImageColumn(string text, int width) : base(text, width) { }
    }

    public class ComboBoxColumn : Column
    {
        public ComboBoxColumn() { }

        protected override CellEditor CreateEditor() { return new ComboBoxCellEditor(); }
    }

    public class Row
    {
        public Row()
        {
            Cells = new CellCollection(this);
            Editable = true;
        }

        public CellCollection Cells { get; private set; }
        public bool Editable { get; set; }
        public object Tag { get; set; }

        private Color _foreColor = Color.Empty;
        /// <summary>Text colour of the row's cells that set none of their own.</summary>
        public Color ForeColor { get { return _foreColor; } set { _foreColor = value; Changed(); } }

        internal TableModel Model { get; set; }
        internal bool Selected { get; set; }

        internal void Changed()
        {
            if (Model != null) Model.Changed();
        }
    }

    public class Cell
    {
        private string _text;
        private Color _foreColor = Color.Empty;
        private Font _font;

        public Cell(string text) : this(text, null) { }

        public Cell(string text, Image image)
        {
            _text = text;
            Image = image;
            Editable = true;
        }

        public string Text { get { return _text; } set { _text = value; Changed(); } }
        public Image Image { get; private set; }
        public Color ForeColor { get { return _foreColor; } set { _foreColor = value; Changed(); } }
        public Font Font { get { return _font; } set { _font = value; Changed(); } }
        public string ToolTipText { get; set; }
        public bool Editable { get; set; }
        public object Tag { get; set; }

        /// <summary>The row this cell was added to.</summary>
        public Row Row { get; internal set; }

        private void Changed()
        {
            if (Row != null) Row.Changed();
        }
    }

    public class RowCollection : Collection<Row>
    {
        private readonly TableModel _owner;

        internal RowCollection(TableModel owner) { _owner = owner; }

        protected override void InsertItem(int index, Row item)
        {
            item.Model = _owner;
            base.InsertItem(index, item);
            _owner.Changed();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Model = null;
            base.RemoveItem(index);
            _owner.Changed();
        }

        protected override void ClearItems()
        {
            foreach (Row row in this) row.Model = null;
            base.ClearItems();
            _owner.Changed();
        }

        /// <summary>Stable sort: rows that compare equal keep their order.</summary>
        internal void Sort(Comparison<Row> comparison)
        {
            List<Row> sorted = this.OrderBy(r => r, Comparer<Row>.Create(comparison)).ToList();
            for (int i = 0; i < sorted.Count; i++) Items[i] = sorted[i];
            _owner.Changed();
        }
    }

    public class ColumnCollection : Collection<Column>
    {
        private readonly ColumnModel _owner;

        internal ColumnCollection(ColumnModel owner) { _owner = owner; }

        protected override void InsertItem(int index, Column item)
        {
            item.Model = _owner;
            base.InsertItem(index, item);
            _owner.Changed();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Model = null;
            base.RemoveItem(index);
            _owner.Changed();
        }

        protected override void ClearItems()
        {
            foreach (Column column in this) column.Model = null;
            base.ClearItems();
            _owner.Changed();
        }
    }

    public class CellCollection : Collection<Cell>
    {
        private readonly Row _owner;

        internal CellCollection(Row owner) { _owner = owner; }

        protected override void InsertItem(int index, Cell item)
        {
            item.Row = _owner;
            base.InsertItem(index, item);
            _owner.Changed();
        }
    }

    public enum GridLines { None, Both }

    /// <summary>ListView fills a selected row with the highlight colour; Grid tints it and keeps the text colours.</summary>
    public enum SelectionStyle { ListView, Grid }
}

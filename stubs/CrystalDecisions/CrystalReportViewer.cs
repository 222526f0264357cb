// Stand-in for the report viewer of the outside CrystalDecisions reporting library, written from
// this program's callers only. It renders no report layout: it shows, as plain text tables, the
// data set of its ReportSource, with each row's child rows (through the data set's relations)
// indented below it. ReportSource is a DataSet, or any IListSource whose list is a data set's
// (as IListSource.GetList() of a DataSet returns), e.g. a report handed its data by SetDataSource.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CrystalDecisions.Windows.Forms
{
    public class CrystalReportViewer : Panel
    {
        private object _reportSource;

        public CrystalReportViewer()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            AutoScroll = true;
            BackColor = SystemColors.Window;
        }

        public int ActiveViewIndex { get; set; }
        public bool DisplayBackgroundEdge { get; set; }
        public bool DisplayGroupTree { get; set; }
        public bool ShowGroupTreeButton { get; set; }
        public string SelectionFormula { get; set; }
        public string ViewTimeSelectionFormula { get; set; }

        /// <summary>The report whose data is shown; read again at every paint.</summary>
        public object ReportSource
        {
            get { return _reportSource; }
            set { _reportSource = value; Invalidate(); }
        }

        private static DataSet DataOf(object source)
        {
            IListSource listSource = source as IListSource;
            DataViewManager views = listSource == null ? null : listSource.GetList() as DataViewManager;
            return views == null ? null : views.DataSet;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DataSet data = DataOf(_reportSource);
            if (data == null) return;
            Point origin = AutoScrollPosition;
            int y = origin.Y + 6, right = 0;
            using (Font bold = new Font(Font, FontStyle.Bold))
                foreach (DataTable table in data.Tables)
                    if (table.ParentRelations.Count == 0)
                    {
                        TextRenderer.DrawText(e.Graphics, table.TableName, bold, new Point(origin.X + 6, y), ForeColor);
                        y = PaintRows(e.Graphics, bold, table, table.Rows.Cast<DataRow>(), origin.X + 6, y + Font.Height + 2, ref right) + Font.Height;
                    }
            Size extent = new Size(right - origin.X + 6, y - origin.Y);
            if (AutoScrollMinSize != extent) AutoScrollMinSize = extent;
        }

        /// <summary>Paints a caption line and one line per row, each followed by its child rows; returns the next y.</summary>
        private int PaintRows(Graphics g, Font bold, DataTable table, IEnumerable<DataRow> rows, int x, int y, ref int right)
        {
            DataRow[] list = rows.ToArray();
            if (list.Length == 0) return y;
            // A child's key columns only repeat its parent row, so they are left out, as are hidden ones.
            DataColumn[] columns = table.Columns.Cast<DataColumn>()
                .Where(c => c.ColumnMapping != MappingType.Hidden && !table.ParentRelations.Cast<DataRelation>().Any(r => r.ChildColumns.Contains(c))).ToArray();
            int[] widths = columns.Select(c => table.Rows.Cast<DataRow>().Select(r => TextRenderer.MeasureText(Format(r[c]), Font).Width)
                .Concat(new[] { TextRenderer.MeasureText(c.Caption, bold).Width }).Max() + 16).ToArray();
            y = PaintLine(g, bold, columns.Select(c => c.Caption), widths, x, y, ref right);
            foreach (DataRow row in list)
            {
                y = PaintLine(g, Font, columns.Select(c => Format(row[c])), widths, x, y, ref right);
                foreach (DataRelation relation in table.ChildRelations)
                    y = PaintRows(g, bold, relation.ChildTable, row.GetChildRows(relation), x + 24, y, ref right);
            }
            return y + 4;
        }

        private int PaintLine(Graphics g, Font font, IEnumerable<string> texts, int[] widths, int x, int y, ref int right)
        {
            int i = 0;
            foreach (string text in texts)
            {
                TextRenderer.DrawText(g, text, font, new Point(x, y), ForeColor);
                x += widths[i++];
            }
            right = Math.Max(right, x);
            return y + Font.Height + 2;
        }

        private static string Format(object value) { return Convert.ToString(value); }
    }
}

namespace CrystalDecisions.Shared
{
    // Imported by the program, which uses no type from it; a namespace exists once it holds a type.
    internal static class NamespaceMarker { }
}

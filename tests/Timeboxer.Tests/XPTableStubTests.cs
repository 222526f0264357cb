using System.Linq;
using System.Windows.Forms;
using XPTable.Events;
using XPTable.Models;
using XPTable.Sorting;
using Xunit;

namespace Timeboxer.Tests
{
    public class XPTableStubTests
    {
        /// <summary>A table worked through its own mouse and key handlers, as a user would.</summary>
        class UserTable : Table
        {
            /// <summary>
            /// Scans down from the top for the first y that hits the row. x = 5 lies in the icon
            /// column. First throws if the row is not visible.
            /// </summary>
            public int YOf(int row) { return Enumerable.Range(0, Height).First(y => RowIndexAt(5, y) == row); }

            public void Click(int x, int y, MouseButtons button = MouseButtons.Left)
            {
                // A press and release at the same point with a click count of 1, so it is never a
                // double-click.
                OnMouseDown(new MouseEventArgs(button, 1, x, y, 0));
                OnMouseUp(new MouseEventArgs(button, 1, x, y, 0));
            }

            public void Key(Keys key) { ProcessDialogKey(key); }

            /// <summary>
            /// The table is editing while its TextBox editor is visible.
            /// </summary>
            public bool Editing { get { return Controls.OfType<TextBox>().Any(t => t.Visible); } }
        }

        /// <summary>Comparer on cell tags, as the MoSCoW column sorts.</summary>
        class TagComparer : ComparerBase
        {
            public TagComparer(TableModel model, int column, SortOrder order) : base(model, column, order) { }
            /// <summary>
            /// The tags are name lengths compared as strings. With the single-digit lengths used
            /// here, string order is the same as numeric order.
            /// </summary>
            public override int Compare(object a, object b) { return ((Cell)a).Tag.ToString().CompareTo(((Cell)b).Tag.ToString()); }
        }

        /// <summary>Shows the resource list's layout: icon, name, editable availability (x 120-220).</summary>
        static UserTable Show(Form form, params string[] names)
        {
            UserTable table = new UserTable { Dock = DockStyle.Fill };
            // Column x ranges are icon 0-20, name 20-120 and availability 120-220, so x = 60 hits
            // a name and x = 150 an availability.
            table.ColumnModel.Columns.Add(new ImageColumn("", 20) { Editable = false });
            table.ColumnModel.Columns.Add(new TextColumn("FullName", 100) { Editable = false });
            table.ColumnModel.Columns.Add(new TextColumn("Availability", 100) { Editable = true });
            foreach (string name in names)
            {
                // The row tag holds the name so tests can identify rows after sorting and in
                // events.
                Row row = new Row { Tag = name };
                row.Cells.Add(new Cell(""));
                row.Cells.Add(new Cell(name));
                // The cell tag is the name length, which TagComparer sorts on.
                row.Cells.Add(new Cell("1") { Tag = name.Length });
                table.TableModel.Rows.Add(row);
            }
            form.Controls.Add(table);
            form.Show();
            // Lets the table lay out so the row positions found by YOf are real.
            Application.DoEvents();
            return table;
        }

        static string[] Names(Table table) { return table.TableModel.Rows.Select(r => (string)r.Tag).ToArray(); }

        [Fact]
        public void EditingAnAvailabilityCellInPlaceReportsTheNewValue()
        {
            using (Form form = new Form())
            {
                UserTable table = Show(form, "Ann", "Bob");
                CellEventArgs raised = null;
                table.CellPropertyChanged += (s, e) => raised = e;

                table.Click(150, table.YOf(1));   // selects the row
                table.Click(150, table.YOf(1));   // edits its availability
                table.ColumnModel.Columns[2].Editor.Control.Text = "2.5";
                table.Key(Keys.Enter);

                Assert.Equal(CellEventType.ValueChanged, raised.EventType);
                Assert.Equal("Availability", table.ColumnModel.Columns[raised.Column].Text);
                Assert.Equal("2.5", raised.Cell.Text);
                Assert.Equal("Bob", raised.Cell.Row.Tag);
                Assert.False(table.Editing);
            }
        }

        [Fact]
        public void NonEditableCellsAreNotEditedAndEscapeCancelsWithoutAnEvent()
        {
            using (Form form = new Form())
            {
                UserTable table = Show(form, "Ann", "Bob");
                // Only the row is locked. Its availability column itself stays editable.
                table.TableModel.Rows[1].Editable = false;
                bool raised = false;
                table.CellPropertyChanged += (s, e) => raised = true;

                table.Click(60, table.YOf(0));
                table.Click(60, table.YOf(0));    // name column is not editable
                Assert.False(table.Editing);
                table.Click(150, table.YOf(1));
                table.Click(150, table.YOf(1));   // the row is not editable
                Assert.False(table.Editing);

                table.Click(150, table.YOf(0));
                table.Click(150, table.YOf(0));
                Assert.True(table.Editing);
                table.ColumnModel.Columns[2].Editor.Control.Text = "9";
                table.Key(Keys.Escape);
                Assert.False(raised);
                // Escape leaves the cell at its original value.
                Assert.Equal("1", table.TableModel.Rows[0].Cells[2].Text);
            }
        }

        [Fact]
        public void HeaderClicksSortRowsWithTheColumnsComparerUpThenDown()
        {
            using (Form form = new Form())
            {
                UserTable table = Show(form, "Bobby", "Al", "Cyd");
                table.ColumnModel.Columns[2].Comparer = typeof(TagComparer);

                // y = 2 falls in the header. Ascending by tag gives Al (2), Cyd (3), Bobby (5),
                // and the second click reverses it.
                table.Click(150, 2);
                Assert.Equal(new[] { "Al", "Cyd", "Bobby" }, Names(table));
                table.Click(150, 2);
                Assert.Equal(new[] { "Bobby", "Cyd", "Al" }, Names(table));
            }
        }

        [Fact]
        public void RowIndexAtFindsTheRowUnderAPointAfterScrolling()
        {
            using (Form form = new Form())
            {
                UserTable table = Show(form, Enumerable.Range(0, 40).Select(i => "R" + i).ToArray());
                int firstRowY = table.YOf(0);

                // Just above the first row is the header, which maps to no row.
                Assert.Equal(-1, table.RowIndexAt(5, firstRowY - 1));   // header
                table.EnsureVisible(39);
                Assert.Contains(39, Enumerable.Range(0, table.Height).Select(y => table.RowIndexAt(5, y)));
                // After scrolling, the first row's y shows a later row.
                Assert.True(table.RowIndexAt(5, firstRowY) > 0);
                table.TableModel.Rows.Clear();
                // With no rows, every point maps to -1.
                Assert.Equal(-1, table.RowIndexAt(5, firstRowY));
            }
        }

        [Fact]
        public void AClickSelectsOnlyTheRowUnderIt()
        {
            using (Form form = new Form())
            {
                UserTable table = Show(form, "Ann", "Bob", "Cyd");

                table.Click(60, table.YOf(0));
                // A right-click also moves the selection and replaces row 0 rather than adding to
                // it.
                table.Click(60, table.YOf(2), MouseButtons.Right);

                Assert.Equal(new[] { 2 }, table.SelectedIndicies);
            }
        }
    }
}

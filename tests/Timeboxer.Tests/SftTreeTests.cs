using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Alnonix.Controls;
using Alnonix.SftTreeNET;
using Xunit;

namespace Timeboxer.Tests
{
    /// <summary>
    /// The tree control on its own: layout, painting, expanding, hit testing, selection, keys,
    /// column widths, scrolling, removal and the refusal of unlicensed input.
    /// </summary>
    public class SftTreeTests
    {
        /// <summary>A tree of 3 columns with a header and a footer row: Root (Child 1 (Grandchild), Child 2), Second.</summary>
        static SftTree NewTree(out ItemClass root, out ItemClass child1, out ItemClass second)
        {
            // Filling the form gives the tree room for all rows inside its 500×300 client area.
            var tree = new SftTree { Dock = DockStyle.Fill };
            tree.Columns.Count = 3;
            tree.Headers.Rows = 1;
            tree.Footers.Rows = 1;
            for (int c = 0; c < 3; c++)
            {
                tree.Columns[c].Width = 120;
                tree.Headers[0, c].Text = "Head " + c;
                tree.Footers[0, c].Text = "Foot " + c;
            }
            root = tree.ItemCollection.Add(new[] { "Root", "a", "b" });
            child1 = root.Add(new[] { "Child 1", "c", "d" });
            // Grandchild has text in column 0 only.
            child1.Add("Grandchild");
            root.Add(new[] { "Child 2", "e", "f" });
            second = tree.ItemCollection.Add(new[] { "Second", "x", "y" });
            return tree;
        }

        static void ShowTree(SftTree tree, Action test)
        {
            using (var form = new Form { Size = new Size(500, 300) })
            {
                form.Controls.Add(tree);
                // The test runs once the form is shown and pending messages have run, so handles
                // and layout exist. Close in finally lets Application.Run return even when the
                // test throws.
                form.Shown += (s, e) => { try { Application.DoEvents(); test(); } finally { form.Close(); } };
                // Run gives the form a message loop, so painting and layout happen as in the
                // application.
                Application.Run(form);
            }
        }

        static Point Center(Rectangle r) => new Point(r.X + r.Width / 2, r.Y + r.Height / 2);

        [Fact]
        public void TreePaintsItsCellsHierarchyAndHeaders()
        {
            var tree = NewTree(out var root, out var child1, out var second);
            root.Expand(ExpandStyleEnum.All);
            ShowTree(tree, () =>
            {
                // A child's cell is indented by one level against its parent's in the hierarchy column.
                Rectangle rRoot = tree.GetDimensions(root.Cells[0]), rChild = tree.GetDimensions(child1.Cells[0]);
                Assert.True(rChild.X > rRoot.X);
                Assert.True(rChild.Y >= rRoot.Bottom);
                Assert.True(tree.GetDimensions(tree.Headers[0, 0]).Bottom <= rRoot.Y);

                // The tree's paint routine draws the text in the cell and the button look of a header.
                using (var bmp = new Bitmap(120, 40))
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    // The cell is painted into the top 20 px and the header into the 20 px below
                    // it.
                    root.Cells[1].Paint(g, new Rectangle(0, 0, 120, 20), true);
                    tree.Headers[0, 1].Paint(g, new Rectangle(0, 20, 120, 20), true);
                    // On white, text pixels are dark, with red under 100.
                    Assert.True(Pixels(bmp, 0, 20).Exists(c => c.R < 100), "cell text");
                    // The header's button look adds shades between white and the dark text.
                    Assert.True(Pixels(bmp, 20, 40).Exists(c => c.R < 255 && c.R > 100), "header button");
                }
            });
        }

        /// <summary>
        /// Rows y0 up to but not including y1, over the full width.
        /// </summary>
        static List<Color> Pixels(Bitmap bmp, int y0, int y1)
        {
            var l = new List<Color>();
            for (int y = y0; y < y1; y++)
                for (int x = 0; x < bmp.Width; x++)
                    l.Add(bmp.GetPixel(x, y));
            return l;
        }

        [Fact]
        public void ExpandAndCollapseChangeTheRowsShownAndRaiseTheirEvents()
        {
            var tree = NewTree(out var root, out var child1, out var second);
            root.Collapse(CollapseStyleEnum.All);
            var log = new List<string>();
            tree.ItemExpanded += (s, e) => log.Add("expanded " + e.Item.Cells[0].Text);
            tree.ItemCollapsed += (s, e) => log.Add("collapsed " + e.Item.Cells[0].Text);
            ShowTree(tree, () =>
            {
                // One row height below root's centre lands on the next shown row: Second while
                // root is closed, Child 1 once it is open.
                Point secondRow = Center(tree.GetDimensions(root.Cells[0]));
                secondRow.Y += tree.GetDimensions(root.Cells[0]).Height;
                Assert.Same(second, tree.CellFromPoint(secondRow, true).OwningItem);

                // DirectOnly opens root's level only, so Child 1 stays closed.
                root.Expand(ExpandStyleEnum.DirectOnly);
                // Update lays the tree out again before the hit test.
                tree.Update();
                Assert.True(root.Expanded);
                Assert.False(child1.Expanded);
                Assert.Same(child1, tree.CellFromPoint(secondRow, true).OwningItem);

                root.Collapse(CollapseStyleEnum.All);
                tree.Update();
                Assert.Same(second, tree.CellFromPoint(secondRow, true).OwningItem);
            });
            // The collapse before the handlers were added is not logged. Child 1 was never opened,
            // so collapsing all raises nothing for it.
            Assert.Equal(new[] { "expanded Root", "collapsed Root" }, log);
        }

        [Fact]
        public void HitTestingFindsTheCellAndItemUnderAPoint()
        {
            var tree = NewTree(out var root, out var child1, out var second);
            ShowTree(tree, () =>
            {
                Rectangle r = tree.GetDimensions(second.Cells[1]);
                CellClass cell = tree.CellFromPoint(Center(r), true);
                Assert.Same(second, cell.OwningItem);
                Assert.Equal(1, cell.ColumnIndex);
                Assert.Same(second, tree.ItemFromPoint(Center(r), false, out bool fLeft));
                // Below the last row there is no item.
                Assert.Null(tree.CellFromPoint(new Point(r.X + 2, r.Bottom + 40), true));
            });
        }

        [Fact]
        public void SelectionFromCodeFollowsTheSelectionStyle()
        {
            var tree = NewTree(out var root, out var child1, out var second);
            int changes = 0;
            tree.SelectionChanged += (s, e) => changes++;
            ShowTree(tree, () =>
            {
                tree.SelectionStyle = SelectionStyleEnum.SingleItem;
                root.Selected = true;
                second.Selected = true;
                // In SingleItem style, selecting Second drops Root.
                Assert.False(root.Selected);
                Assert.True(second.Selected);

                // Changing the style clears the selection; several items may then be selected.
                tree.SelectionStyle = SelectionStyleEnum.MultipleItems;
                Assert.False(second.Selected);
                root.Selected = true;
                second.Selected = true;
                Assert.True(root.Selected && second.Selected);
            });
            // Root, Second and the clearing on the style change each raise at least one change.
            Assert.True(changes >= 3);
        }

        [Fact]
        public void PagingAnEmptyTreeByKeyIsNoError()
        {
            var tree = new SftTree { Dock = DockStyle.Fill, SelectionStyle = SelectionStyleEnum.SingleItem };
            // OnKeyDown is called directly, so the keys reach the tree without focus.
            var onKeyDown = typeof(SftTree).GetMethod("OnKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            using (new FormTestHelpers.BehindTheTreeLicenceCheck())
                ShowTree(tree, () =>
                {
                    onKeyDown.Invoke(tree, new object[] { new KeyEventArgs(Keys.PageDown) });
                    onKeyDown.Invoke(tree, new object[] { new KeyEventArgs(Keys.PageUp) });
                    // With no items there is nothing to focus.
                    Assert.Null(tree.FocusObject);
                });
        }

        [Fact]
        public void ResizingAColumnMovesTheColumnsAfterIt()
        {
            var tree = NewTree(out var root, out var child1, out var second);
            ShowTree(tree, () =>
            {
                int x1 = tree.GetDimensions(root.Cells[1]).X, x2 = tree.GetDimensions(tree.Headers[0, 2]).X;
                // Column 0 goes from 120 to 170, so every later column starts 50 px further right.
                tree.Columns[0].Width = 170;
                tree.Update();
                Assert.Equal(x1 + 50, tree.GetDimensions(root.Cells[1]).X);
                Assert.Equal(x2 + 50, tree.GetDimensions(tree.Headers[0, 2]).X);
            });
        }

        [Fact]
        public void ScrollingSetsTheTopItemAndRaisesTopItemChanged()
        {
            var tree = NewTree(out var root, out var child1, out var second);
            root.Expand(ExpandStyleEnum.All);
            ItemClass top = null;
            tree.TopItemChanged += (s, e) => top = tree.TopItem;
            ShowTree(tree, () =>
            {
                // Root's row is the first below the header. Child 1 takes that position once it is
                // the top item.
                int y = tree.GetDimensions(root.Cells[0]).Y;
                tree.TopItem = child1;
                tree.Update();
                Assert.Equal(y, tree.GetDimensions(child1.Cells[0]).Y);
            });
            Assert.Same(child1, top);
        }

        [Fact]
        public void RemovingAnItemRaisesItemRemovedWhileItIsStillInTheTree()
        {
            var tree = NewTree(out var root, out var child1, out var second);
            ItemClass removedParent = null;
            // The parent is read inside the handler. It is still Root then, so the event comes
            // before the item is taken out.
            tree.ItemRemoved += (s, e) => removedParent = e.Item.Parent;
            child1.Remove();
            Assert.Same(root, removedParent);
            Assert.Equal("Child 2", root.FirstChild.Cells[0].Text);
        }

        [Fact]
        public void MouseInputWithoutLicenceIsRefused()
        {
            var tree = NewTree(out var root, out var child1, out var second);
            string shown = null;
            // A Windows Forms timer ticks inside the message box's modal loop and closes the box,
            // whose caption starts with the tree's product name.
            var closer = new Timer { Interval = 100 };
            closer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f.Text.StartsWith(tree.ProductName))
                    {
                        shown = f.Text;
                        f.Close();
                        // The loop returns right after closing, since closing a form changes
                        // OpenForms while it is being enumerated.
                        return;
                    }
            };
            ShowTree(tree, () =>
            {
                closer.Start();
                // A click on the item pane, which forwards it to the tree.
                Control pane = tree.m_CoreLeft;
                // The point is worked out in the tree's coordinates and turned into the pane's.
                Point p = pane.PointToClient(tree.PointToScreen(Center(tree.GetDimensions(second.Cells[1]))));
                // OnMouseDown is virtual, so invoking Control's method runs the pane's own
                // override.
                var onMouseDown = typeof(Control).GetMethod("OnMouseDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                // Invoke wraps what the handler throws in a TargetInvocationException, so the
                // control's exception is its InnerException.
                var ex = Record.Exception(() => onMouseDown.Invoke(pane, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) }))?.InnerException;
                // Stopped before the asserts so no further tick runs.
                closer.Stop();
                Assert.IsType<ControlException>(ex);
                Assert.Contains("demo version", ex.Message);
                Assert.False(second.Selected);
            });
            Assert.NotNull(shown);
        }
    }
}

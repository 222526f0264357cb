using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using UniError;
using Unity.TimeboxerApp.GUI;
using Unity.TimeboxerApp.GUI.CustomComponents;
using Unity.TimeboxerApp.Properties;
using Unity.TimeboxerCore;
using Unity.TimeboxerCore.DTO;
using XPTable.Events;
using XPTable.Models;
using Xunit;
using static Timeboxer.Tests.FormTestHelpers;

namespace Timeboxer.Tests
{
    /// <summary>
    /// The resource screens' jobs, worked through their menus, tables and buttons on the main window
    /// (created as Main does after its beta check). A leaf in a composite has Ann committed, with two
    /// tasks allocated to her; Bob exists uncommitted.
    /// </summary>
    public class ResourceTests : IDisposable
    {
        private readonly MDIMain _main;
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so it can answer a modal dialog while
        /// ShowDialog holds the test's call.
        /// </summary>
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();
        /// <summary>What to do with each modal dialog as it comes up, in order; captions seen go to _shown.</summary>
        private readonly Queue<Action<Form>> _dialogs = new Queue<Action<Form>>();
        private readonly List<string> _shown = new List<string>();
        private Form _current;
        private readonly TimeboxDTO _composite, _leaf;
        private readonly ResourceDTO _ann, _bob;

        public ResourceTests()
        {
            Settings.Default.ShowNewProjectWizard = false;
            Settings.Default.CheckForUpdatesOnStartup = false;
            UniErrorHandler.GetInstance().LoadMessages(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UniErrorMessages.xml"));
            _main = new MDIMain();
            _main.Show();
            _timer.Interval = 50;
            _timer.Tick += (s, e) =>
            {
                // The last visible modal form in OpenForms is taken as the one on top.
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
                // A form is answered once while it stays on top. It is answered again only after a
                // different form has been on top.
                if (top == null || top == _current || _dialogs.Count == 0) return;
                _current = top;
                _shown.Add(top.Text);
                Action<Form> answer = _dialogs.Dequeue();
                top.BeginInvoke(answer, top);                               // after this tick, so a box it opens is seen
            };
            _timer.Start();

            _composite = Timeboxes.CreateNewTimebox(TimeboxType.COMPOSITE, 0);
            _leaf = Timeboxes.CreateNewTimebox(TimeboxType.LEAF, _composite.Id);
            _ann = Resources.CreateNewResource(new ResourceDTO("Ann"));
            _bob = Resources.CreateNewResource(new ResourceDTO("Bob"));
            Resources.CreateNewResourceCommitment(_ann.Id, _leaf.Id);
            foreach (string name in new[] { "Design", "Build" })
            {
                TaskDTO task = _main.Model.GetTaskFacade().CreateNewTask(_leaf.Id, 0, TaskType.TASK);
                task.Name = name;
                task.InitialEstimate = 2;
                _main.Model.GetTaskFacade().UpdateTask(task, null);
                _main.Model.GetTaskFacade().UpdateTask(_main.Model.GetTaskFacade().GetTask(task.Id), new[] { _ann });
            }
            // Both ids are set so the views treat the leaf as shown and selected.
            _main.DisplayState.DisplayedTimeboxId = _main.DisplayState.SelectedTimeboxId = _leaf.Id;
        }

        public void Dispose()
        {
            // Answers left over from a test are dropped, so only the save prompt's No is given.
            _dialogs.Clear();
            _dialogs.Enqueue(f => Press(f, DialogResult.No));             // not saved
            // The main window is closed while the timer still runs, so the save prompt it raises
            // gets answered.
            _main.Close();
            _timer.Dispose();
            _main.Dispose();
        }

        private TimeboxerModel.TimeboxFacade Timeboxes => _main.Model.GetTimeboxFacade();
        private TimeboxerModel.ResourceFacade Resources => _main.Model.GetResourceFacade();

        /// <summary>Runs a protected On... event method of a control, as its window would.</summary>
        private static void Raise(Control c, string method, EventArgs e)
        {
            // The parameter type comes from e. If no such method exists, GetMethod returns null
            // and the call throws.
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });
        }

        /// <summary>The docked "Resources" view, as its controller shows it, and its table.</summary>
        private Table ResourceList()
        {
            // Each call shows the view again, so Last takes the newest if more than one is docked.
            new TimeboxResourceController(_main).ShowView();
            TimeboxResourceView view = _main.Controls.Find("TimeboxResourceView", true).Cast<TimeboxResourceView>().Last();
            view.UpdateDisplayState();
            return Find<Table>(view, "lvResources");
        }

        /// <summary>
        /// Column 1 holds the resource name.
        /// </summary>
        private static string[] Names(Table list) => list.TableModel.Rows.Cast<Row>().Select(r => r.Cells[1].Text).ToArray();

        /// <summary>Centre of a cell of the table, in its client coordinates.</summary>
        private static Point CellPoint(Table list, int row, int column)
        {
            // This assumes the table's layout: a header of font height + 6 and rows of font height
            // + 4, at least 18. With a font height of 13, row 1's centre is at y = 19 + 18 + 9 =
            // 46; x stays 5 px inside the column's left edge.
            int header = list.Font.Height + 6, height = Math.Max(list.Font.Height + 4, 18), left = 0;
            for (int i = 0; i < column; i++) left += list.ColumnModel.Columns[i].Width;
            return new Point(left + 5, header + row * height + height / 2);
        }

        /// <summary>Opens the table's resource menu with the pointer at a point and clicks an item of it or of its Add list.</summary>
        private static void MenuClick(Table list, Point at, string item)
        {
            // The pointer is put on the same point as the menu, so whatever the menu reads from
            // the pointer finds that row.
            Cursor.Position = list.PointToScreen(at);
            ContextMenuStrip menu = list.ContextMenuStrip;
            menu.Show(list, at);
            // The first item's drop-down (the Add list) holds "<new resource>" and the resource
            // names, so those items can be clicked like the top-level ones.
            ToolStripItem[] items = menu.Items.Cast<ToolStripItem>()
                .Concat(((ToolStripMenuItem)menu.Items[0]).DropDownItems.Cast<ToolStripItem>()).ToArray();
            items.First(i => i.Text == item).PerformClick();
            // The menu is closed so the next call opens it afresh.
            menu.Close();
        }

        private static Action<Form> Name(string name) => f =>
        {
            Find<TextBox>(f, "txtName").Text = name;
            Find<Button>(f, "cmdOk").PerformClick();
        };

        [Fact]
        public void ResourceMenuCreatesCommitsRemovesAndEditsResources()
        {
            Table list = ResourceList();
            // This point is below the rows, so no resource is under the pointer.
            Point empty = new Point(5, list.Height - 5);
            _dialogs.Enqueue(Name("Bob"));                                   // taken: refused, the dialog stays
            // This answers the "Resource Not Saved" box. The New Resource dialog is then on top
            // again, now as a different form from the last answered one, so it gets "Cy".
            _dialogs.Enqueue(f => Press(f, DialogResult.OK));
            _dialogs.Enqueue(Name("Cy"));
            MenuClick(list, empty, "<new resource>");
            Assert.Equal(new[] { "New Resource", "Resource Not Saved", "New Resource" }, _shown);
            Assert.Equal(new[] { "Ann", "Cy" }, Names(list));

            MenuClick(list, empty, "Bob");                                   // an existing one
            Assert.Equal(new[] { "Ann", "Cy", "Bob" }, Names(list));
            // Row 1 is Cy.
            MenuClick(list, CellPoint(list, 1, 1), "&Remove");
            Assert.Equal(new[] { "Ann", "Bob" }, Names(list));
            Assert.NotNull(Resources.GetResource("Cy"));                     // only its commitment went

            _dialogs.Enqueue(Name("Bo"));
            MenuClick(list, CellPoint(list, 1, 1), "&Properties");
            // The double-click is raised directly, with the pointer on row 0 (Ann).
            Cursor.Position = list.PointToScreen(CellPoint(list, 0, 1));
            _dialogs.Enqueue(Name("Anne"));
            Raise(list, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
            Assert.Equal(new[] { "Anne", "Bo" }, Names(list));
            Assert.Equal("Resource Properties", _shown.Last());
        }

        [Fact]
        public void DroppingAResourceOnATimeboxsListCommitsIt()
        {
            Table list = ResourceList();
            // Data Bob, no keys, at 0,0, All allowed, Move as the effect.
            Raise(list, "OnDragDrop", new DragEventArgs(new DataObject(_bob), 0, 0, 0, DragDropEffects.All, DragDropEffects.Move));
            Assert.Equal(new[] { "Ann", "Bob" }, Names(list));
            Assert.NotNull(Resources.GetResourceCommitment(_leaf.Id, _bob.Id));
        }

        /// <summary>Edits the availability cell of the first row in place, as a click on the selected row and Enter do.</summary>
        private static void EditAvailability(Table list, string text)
        {
            Point cell = CellPoint(list, 0, 2);
            // The first down selects the row and the second, on the selected row, opens the
            // editor.
            Raise(list, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, cell.X, cell.Y, 0));
            Raise(list, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, cell.X, cell.Y, 0));
            // The only visible TextBox in the table is the open cell editor.
            list.Controls.OfType<TextBox>().Single(t => t.Visible).Text = text;
            // Enter goes through ProcessDialogKey, as a key press would, and commits the edit.
            list.GetType().GetMethod("ProcessDialogKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { Keys.Enter });
        }

        [Fact]
        public void AvailabilityEditedInTheListIsStoredAndColouredWhenItExceedsTheTimebox()
        {
            Table list = ResourceList();
            EditAvailability(list, "12");                                    // more than the 10 working days
            Assert.Equal(12, Resources.GetResourceCommitment(_leaf.Id, _ann.Id).Availability);
            Cell cell = list.TableModel.Rows[0].Cells[2];
            Assert.Equal(Color.Red, cell.ForeColor);                         // GUISettings/ColorSettings ResourceAlert
            Assert.True(cell.Font.Bold);

            EditAvailability(list, "7.5");
            Assert.Equal(7.5, Resources.GetResourceCommitment(_leaf.Id, _ann.Id).Availability);
            // At 7.5, within the timebox, the cell goes back to the editable colour.
            Assert.Equal(CustomListHeaderRenderer.CellEditableColor, list.TableModel.Rows[0].Cells[2].ForeColor);
        }

        [Fact]
        public void AvailabilityIsReadInTheUsersCulture()
        {
            Table list = ResourceList();
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // German uses a comma as its decimal separator, so "2,5" reads as 2.5 only if the
            // current culture is used. The culture is restored in finally so later tests keep
            // theirs.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try { EditAvailability(list, "2,5"); }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
            Assert.Equal(2.5, Resources.GetResourceCommitment(_leaf.Id, _ann.Id).Availability);
        }

        [Fact]
        public void CommitAllOnTheLeafWindowsResourceTabWritesItsActualsRoundedStampsTheCommitmentAndGoesBackToTheSummary()
        {
            ResourceCommitmentDTO rc = Resources.GetResourceCommitment(_leaf.Id, _ann.Id);
            Timeboxes.ChangeTimeboxState(_leaf.Id, TimeboxStatus.LIVE);
            using (new BehindTheTreeLicenceCheck())
            {
                new TimeboxHierarchyController(_main).OpenTimebox(_leaf.Id);
                FormTimebox window = _main.MdiChildren.OfType<FormTimebox>().Single(f => f.TimeboxId == _leaf.Id);
                Crownwood.DotNetMagic.Controls.TabControl tabs = Find<Crownwood.DotNetMagic.Controls.TabControl>(window, "tabCtrl");
                Crownwood.DotNetMagic.Controls.TabPage annTab = tabs.TabPages.Cast<Crownwood.DotNetMagic.Controls.TabPage>().Single(p => p.Title == "Ann");
                Assert.True(annTab.Enabled);
                tabs.SelectedTab = annTab;
                Table grid = Find<Table>(annTab, "tgvTasks");
                // Cells are name, worked and remaining.
                Assert.Equal(new[] { "Design 0 2", "Build 0 2" }, grid.TableModel.Rows.Cast<Row>().Select(r => string.Join(" ", r.Cells.Cast<Cell>().Select(c => c.Text))));
                grid.TableModel.Rows[0].Cells[1].Text = "1.234";
                grid.TableModel.Rows[0].Cells[2].Text = "-1";                // negative: none left
                grid.TableModel.Rows[1].Cells[1].Text = "lots";              // not a number: kept
                grid.TableModel.Rows[1].Cells[2].Text = "3";
                Find<Button>(annTab, "cmdCommit").PerformClick();

                Assert.Equal(0, tabs.SelectedIndex);                          // back to the Summary tab
                // 1.234 is kept to two places as 1.23, and -1 left becomes 0. "lots" leaves
                // Build's worked at 0, and its remaining becomes 3.
                Assert.Equal(new[] { "Design 1.23 0", "Build 0 3" }, grid.TableModel.Rows.Cast<Row>().Select(r => string.Join(" ", r.Cells.Cast<Cell>().Select(c => c.Text))));
                // Stamped today, so 0 days ago.
                Assert.Equal("Last Updated 0 Days Ago On " + TBCoreDate.GetInstance().Today.ToShortDateString(), Find<Label>(annTab, "lblLastUpdated").Text);
                Assert.Equal(TBCoreDate.GetInstance().Today, Resources.GetResourceCommitment(rc.Id).TaskAllocsLastUpdated);
            }
        }

        [Fact]
        public void PressingAResourceInACompositesResourcesTabSelectsItsLeafCommitment()
        {
            // The composite's Resources view is built on its own in a plain form.
            AllResourcesView tab = new AllResourcesView(_main.Model, new TimeboxResourceController(_main), _main.DisplayState, _composite.Id, _main);
            using (Form form = new Form { Controls = { tab } })
            {
                form.Show();
                _main.DisplayState.DisplayedTimeboxId = _composite.Id;
                ListView list = Find<ListView>(tab, "lvwResources");
                ListViewItem ann = list.Items.Cast<ListViewItem>().Single(i => i.Text == "Ann");
                // Centre of Ann's item; the pointer is placed there as well as the press.
                Point at = new Point(ann.Bounds.Left + ann.Bounds.Width / 2, ann.Bounds.Top + ann.Bounds.Height / 2);
                Cursor.Position = list.PointToScreen(at);
                Raise(list, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0));
                Assert.Equal(Resources.GetResourceCommitment(_leaf.Id, _ann.Id).Id, _main.DisplayState.SelectedResourceCommitmentId);
                Assert.Single(Resources.GetResourceCommitments(Timeboxes.GetTimebox(_composite.Id)));   // none made for the composite
            }
        }

        [Fact]
        public void EachBadAvailabilityReachesTheErrorHandlerAndTheListStillEdits()
        {
            Table list = ResourceList();
            UniErrorHandler handler = UniErrorHandler.GetInstance();
            // The error dialog is a Form. Each time it turns visible, its cause is recorded and it
            // is closed once the handler returns, so EditAvailability does not block.
            Form dialog = (Form)handler.ErrorDialog;
            List<string> shown = new List<string>();
            EventHandler ok = (s, e) => { if (dialog.Visible) { shown.Add(handler.ErrorDialog.Cause); dialog.BeginInvoke((MethodInvoker)dialog.Close); } };
            bool display = handler.DisplayErrors;
            // Errors are shown only with DisplayErrors on. The old setting is put back in finally.
            handler.DisplayErrors = true;
            dialog.VisibleChanged += ok;
            try { EditAvailability(list, "abc"); EditAvailability(list, "x"); }
            finally { dialog.VisibleChanged -= ok; handler.DisplayErrors = display; }
            // Each bad entry raises the number parser's format error.
            Assert.Equal(new[] { "Input string was not in a correct format.", "Input string was not in a correct format." }, shown);
            // After two errors the editor still opens and commits.
            EditAvailability(list, "3");
            Assert.Equal(3, Resources.GetResourceCommitment(_leaf.Id, _ann.Id).Availability);
        }

        [Fact]
        public void AResourceDroppedOnATaskInALeafsSummaryTreeIsCommittedAndAssigned()
        {
            using (new BehindTheTreeLicenceCheck())
            {
                new TimeboxHierarchyController(_main).OpenTimebox(_leaf.Id);          // as a double-click in the Timeboxes tree does
                Form window = _main.MdiChildren.OfType<FormTimebox>().Single(f => f.TimeboxId == _leaf.Id);
                TaskListViewEx tree = Find<TaskListViewEx>(window, "lvwTasks");
                Alnonix.SftTreeNET.ItemClass build = Enumerable.Range(0, tree.ItemCollection.TotalItems)
                    .Select(i => tree.ItemCollection[i]).Single(i => ((TaskDTO)i.TagObject).Name == "Build");
                Rectangle r = tree.GetDimensions(build.Cells[0]);
                Point at = tree.PointToScreen(new Point(r.X + r.Width / 2, r.Y + r.Height / 2));
                // The drag as the tree gets it from the Resources view or a composite's Resources tab: that
                // source allows All, and drops only if the tree's DragOver answers with an effect it allows.
                DataObject data = new DataObject(_bob);
                // DragOver is raised with no effect set, for the tree to answer in Effect.
                DragEventArgs over = new DragEventArgs(data, 0, at.X, at.Y, DragDropEffects.All, DragDropEffects.None);
                Raise(tree, "OnDragOver", over);
                Assert.NotEqual(DragDropEffects.None, over.Effect & over.AllowedEffect);
                // The drop carries the effect the tree answered in DragOver.
                Raise(tree, "OnDragDrop", new DragEventArgs(data, 0, at.X, at.Y, DragDropEffects.All, over.Effect));

                ResourceCommitmentDTO bob = Resources.GetResourceCommitment(_leaf.Id, _bob.Id);
                Assert.NotNull(bob);
                // Bob's new commitment is linked to the Build task.
                Assert.Contains(Resources.GetResourceCommitments(((TaskDTO)build.TagObject).Id), rc => rc.Id == bob.Id);
                window.Close();
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using UniError;
using Unity.MVC;
using Unity.TimeboxerApp.GUI;
using Unity.TimeboxerApp.GUI.CustomComponents;
using Unity.TimeboxerApp.GUI.Dashboard;
using Unity.TimeboxerApp.GUI.Menu;
using Unity.TimeboxerApp.Properties;
using Unity.TimeboxerCore;
using Unity.TimeboxerCore.DTO;
using Unity.TimeboxerCore.Exceptions;
using Xunit;
using static Timeboxer.Tests.FormTestHelpers;

namespace Timeboxer.Tests
{
    /// <summary>
    /// The timebox screens as the main window joins them: the "Timeboxes" tree and its menu, the
    /// timebox windows, their workflow, and the dashboard.
    /// </summary>
    public class TimeboxScreenTests : IDisposable
    {
        private readonly MDIMain _main;
        private readonly List<string> _shown = new List<string>();
        private Func<Form, DialogResult> _answer = f => DialogResult.OK;
        private readonly Timer _timer = new Timer();
        private readonly HashSet<Form> _answered = new HashSet<Form>();

        public TimeboxScreenTests()
        {
            // These settings are switched off before the main window is created, so they are in
            // force when it starts.
            Settings.Default.ShowNewProjectWizard = false;
            Settings.Default.CheckForUpdatesOnStartup = false;
            // The messages file is read from the test output directory, so it must be copied
            // there.
            UniErrorHandler.GetInstance().LoadMessages(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UniErrorMessages.xml"));
            _main = new MDIMain();
            _main.Show();
            _main.NewProject(this, EventArgs.Empty);
            _timer.Interval = 50;
            _timer.Tick += (s, e) =>
            {
                // The timer ticks inside the message loop that a modal dialog runs while it blocks
                // the test, so dialogs are answered from here. The forms are copied first because
                // a click below closes forms, and OpenForms must not change while it is being
                // enumerated.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    // A form that is hidden or no longer modal is forgotten, so the same form is
                    // answered again if it is shown again.
                    if (!f.Visible || !f.Modal) { _answered.Remove(f); continue; }
                    // Each showing is answered once. Later ticks, including ones while the answer
                    // callback pumps messages, skip a form that is still up or still closing.
                    if (!_answered.Add(f)) continue;
                    _shown.Add(f.Text);
                    DialogResult r = _answer(f);
                    // The form's own button for the chosen result is clicked so that its click
                    // handlers run. A form without one is closed instead, which ends a modal
                    // dialog with Cancel.
                    Button b = AllControls(f).OfType<Button>().FirstOrDefault(c => c.DialogResult == r);
                    if (b != null) b.PerformClick(); else f.Close();
                }
            };
            _timer.Start();
        }

        public void Dispose()
        {
            // Closing may raise prompts. They are answered No, and the timer is disposed only
            // after the close, so those prompts still get an answer.
            _answer = f => DialogResult.No;
            _main.Close();
            _timer.Dispose();
            _main.Dispose();
        }

        private static object Call(object target, string method, params object[] args)
        {
            Type t = target.GetType();
            while (t.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) == null) t = t.BaseType;
            return t.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Invoke(target, args);
        }

        private TimeboxerModel.TimeboxFacade Timeboxes => _main.Model.GetTimeboxFacade();
        private TreeView Tree => Find<TreeView>(_main, "tvwTimeboxes");

        private TreeNode Node(int timeboxId, TreeNodeCollection nodes = null)
        {
            // Depth-first search from the roots. A node whose tag is not a timebox is passed over
            // but its children are still searched. The result is null when the id is absent.
            foreach (TreeNode n in nodes ?? Tree.Nodes)
            {
                if (n.Tag is TimeboxDTO && ((TimeboxDTO)n.Tag).Id == timeboxId) return n;
                TreeNode found = Node(timeboxId, n.Nodes);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>Right-clicks the timebox's node and clicks the named item of the timebox menu.</summary>
        private void Menu(int timeboxId, string item)
        {
            TreeNode node = Node(timeboxId);
            Tree.SelectedNode = node;
            ContextMenuStrip menu = Tree.ContextMenuStrip;
            menu.Show(Tree, node.Bounds.Location);
            ((ToolStripItem)menu.GetType().GetField(item, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(menu)).PerformClick();
            // Closing the menu keeps it from staying open into the next action.
            menu.Close();
        }

        /// <summary>
        /// SingleOrDefault throws if two windows show one timebox, so at most one window may be
        /// open per timebox.
        /// </summary>
        private FormTimebox Window(int timeboxId) => _main.MdiChildren.OfType<FormTimebox>().SingleOrDefault(f => f.TimeboxId == timeboxId);

        private int AddFromMenu(int parentId, string item)
        {
            // DefaultIfEmpty keeps Max from throwing on an empty project. The result is 0 when no
            // new, higher id appears, so ids are assumed to grow.
            int before = Timeboxes.CascadedGetTimeboxes(0).Select(t => t.Id).DefaultIfEmpty(0).Max();
            Menu(parentId, item);
            return Timeboxes.CascadedGetTimeboxes(0).Max(t => t.Id) > before ? Timeboxes.CascadedGetTimeboxes(0).Max(t => t.Id) : 0;
        }

        private int NewLeaf(int parentId = 0) => Timeboxes.CreateNewTimebox(TimeboxType.LEAF, parentId).Id;

        private const string Licence = "The demo version cannot be used to create distributable applications.";

        [Fact]
        public void ACompositeAddedFromTheTreeOpensInItsWindowButALeafsWindowIsRefusedByTheLicenceCheck()
        {
            int composite = AddFromMenu(0, "compsiteTimeboxToolStripMenuItem");
            Assert.IsType<CompositeTimeboxView>(Window(composite).Controls[0]);
            Assert.Same(Node(0), Node(composite).Parent);
            Assert.Equal(composite, _main.DisplayState.DisplayedTimeboxId);

            // The leaf's window builds the task summary on the licensed tree control, which refuses.
            int before = Timeboxes.CascadedGetTimeboxes(0).Max(t => t.Id);
            Assert.Equal(Licence, Assert.Throws<Alnonix.Controls.ControlException>(() => Menu(composite, "leafTimeboxToolStripMenuItem")).Message);
            Assert.Single(_shown);
            int leaf = Timeboxes.CascadedGetTimeboxes(0).Max(t => t.Id);
            // The refused window does not undo the add: the leaf is stored and placed under the
            // composite.
            Assert.True(leaf > before);
            Assert.Equal(composite, Timeboxes.GetTimebox(leaf).ParentId);
            Assert.Same(Node(composite), Node(leaf).Parent);
            Assert.Null(Window(leaf));

            // Nothing of the refused window stays registered: a later change goes through.
            NewLeaf(composite);
            Assert.Single(_shown);
        }

        [Fact]
        public void ALeafsTitleObjectiveAndDatesAreEditedInItsWindowAndAStartAfterTheEndIsRefused()
        {
            using (new BehindTheTreeLicenceCheck())
            {
                int leaf = AddFromMenu(0, "leafTimeboxToolStripMenuItem");
                Window(leaf).Close();
                Call(Tree.Parent, "Tree_NodeMouseDoubleClick", Tree,
                    new TreeNodeMouseClickEventArgs(Node(leaf), MouseButtons.Left, 2, 0, 0));
                TimeboxView view = Assert.IsType<LeafTimeboxView>(Window(leaf).Controls[0]);
                Find<TextBox>(view, "txtTitle").Text = "Sprint A";
                Find<TextBox>(view, "txtObjective").Text = "Login";
                DateTimePicker end = Find<DateTimePicker>(view, "endDatetime");
                end.Value = end.Value.AddDays(7);
                // The view stores its fields through this handler. It is called once after all
                // three fields are set.
                Call(view, "AttributeValueChanged", view, EventArgs.Empty);

                TimeboxDTO tb = Timeboxes.GetTimebox(leaf);
                Assert.Equal(new[] { "Sprint A", "Login" }, new[] { tb.Title, tb.Objective });
                Assert.Equal("Sprint A", Window(leaf).Text);
                Assert.Equal("Sprint A", Node(leaf).Text);

                // The start is moved three days past the end.
                Find<DateTimePicker>(view, "startDatetime").Value = tb.EndDate.AddDays(3);
                Call(view, "AttributeValueChanged", view, EventArgs.Empty);
                Assert.Equal(new[] { "Timebox Update Failed" }, _shown);
                // The refused update leaves the stored dates in order.
                Assert.True(Timeboxes.GetTimebox(leaf).StartDate <= Timeboxes.GetTimebox(leaf).EndDate);
            }

            new TimeboxHierarchyController(_main).OpenTimebox(0);
            ProjectView project = (ProjectView)Window(0).Controls[0];
            Find<TextBox>(project, "txtTitle").Text = "Apollo";
            Call(project, "AttributeValueChanged", project, EventArgs.Empty);
            Assert.Equal("Apollo", Timeboxes.GetTimebox(0).Title);
        }

        [Fact]
        public void ATimeboxDroppedOnACompositeInItsListIsReparentedAndOneIsDeletedFromTheTree()
        {
            int composite = AddFromMenu(0, "compsiteTimeboxToolStripMenuItem");
            int moved = AddFromMenu(0, "compsiteTimeboxToolStripMenuItem");
            AlertPanel alerts = Find<AlertPanel>(_main, "pnlAlerts");
            // The loop adds one line more than the ticker holds, so the "moved" line checked below
            // must push out the oldest.
            for (int i = 0; i <= DashboardView.MaxLinesInTicker; i++)   // a full ticker keeps the newest lines
                alerts.MentorActionTickerRaised(null, new MentorEventArgs("Earlier " + i, ""));

            // The project's Timeboxes tab: the second composite's row is pressed and the pointer taken onto the
            // first one's, where the list is asked whether to go on and drops. The pointer moves a little at the
            // drop, and those moves reach the list before the drop does.
            new TimeboxHierarchyController(_main).OpenTimebox(0);
            TimeboxListView projectList = Find<TimeboxListView>(Window(0), "lvwTimeboxes");
            // Two pixels inside the row's corner so the point hits the row itself.
            Point Row(int id) => projectList.PointToScreen(projectList.Items.Cast<ListViewItem>().First(i => ((TimeboxDTO)i.Tag).Id == id).Bounds.Location + new Size(2, 2));
            int asked = 0;
            projectList.QueryContinueDrag += (s, e) =>
            {
                // Only the first query nudges the pointer one pixel and back. Those moves queue
                // the mouse messages that must reach the list before the drop.
                if (asked++ == 0) { Cursor.Position += new Size(1, 0); Cursor.Position -= new Size(1, 0); }
                e.Action = asked == 1 ? DragAction.Drop : DragAction.Cancel;   // a second drag, if one starts, is let go
            };
            Cursor.Position = Row(moved);
            Call(projectList, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            // BeginInvoke queues the move instead of running it now.
            projectList.BeginInvoke((Action)(() => Cursor.Position = Row(composite)));   // runs once the drag is under way
            // A ten-pixel move with the button held starts the drag. DoDragDrop runs its own loop,
            // so this call returns only after the drop, and the queued cursor move above runs
            // inside that loop.
            Call(projectList, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 0, 10, 0));

            Assert.Equal(composite, Timeboxes.GetTimebox(moved).ParentId);
            Assert.Single(projectList.Items);
            new TimeboxHierarchyController(_main).OpenTimebox(composite);
            Assert.Single(Find<TimeboxListView>(Window(composite), "lvwTimeboxes").Items);
            Assert.Same(Node(composite), Node(moved).Parent);
            Assert.Contains("moved", Find<TextBox>(_main, "txtTicker").Text);   // the mentor's ticker on the dashboard

            Menu(moved, "removeTimeboxToolStripMenuItem");
            Assert.Null(Timeboxes.GetTimebox(moved));
            Assert.Null(Node(moved));
        }

        [Fact]
        public void TheWindowsOfADeletedTimeboxAndOfItsChildrenCloseWhenAnotherWindowIsInFront()
        {
            using (new BehindTheTreeLicenceCheck())
            {
                int phase = AddFromMenu(0, "compsiteTimeboxToolStripMenuItem");
                int sprint = AddFromMenu(phase, "leafTimeboxToolStripMenuItem");
                int other = AddFromMenu(0, "leafTimeboxToolStripMenuItem");   // its window is now in front

                Menu(phase, "removeTimeboxToolStripMenuItem");
                Assert.Null(Window(phase));
                Assert.Null(Window(sprint));
                Assert.Same(Window(other), _main.ActiveMdiChild);
                Assert.Empty(_shown);
            }
        }

        [Fact]
        public void AfterALeafsWindowIsRefusedTheNextClickInTheTreeIsASingleClick()
        {
            int refused = NewLeaf(), clicked = NewLeaf();
            void Click(int id, params int[] messages)
            {
                Point p = Node(id).Bounds.Location + new Size(2, 2);
                foreach (int msg in messages)
                    Call(Tree, "WndProc", Message.Create(Tree.Handle, msg, (IntPtr)(msg == 0x202 ? 0 : 1), (IntPtr)(p.Y << 16 | p.X)));
            }
            // Expanding the tree gives every node bounds to click on.
            Tree.ExpandAll();
            Click(refused, 0x201, 0x202, 0x203, 0x202);   // WM_LBUTTONDOWN, WM_LBUTTONUP, WM_LBUTTONDBLCLK, WM_LBUTTONUP
            int shown = _shown.Count;   // the tree's notice, and the error handler's dialog where it displays errors
            Assert.NotEqual(0, shown);
            Assert.Null(Window(refused));

            Click(clicked, 0x201, 0x202);
            // No further dialog shows, so the click on the other node was not taken as the second
            // half of a double-click.
            Assert.Equal(shown, _shown.Count);
            Assert.Equal(clicked, _main.DisplayState.SelectedTimeboxId);
        }

        [Fact]
        public void WorkingDaysAndNonWorkingDatesAreSetForALeaf()
        {
            int leaf = NewLeaf();
            DateTime holiday = Timeboxes.GetTimebox(leaf).StartDate.Date.AddDays(1);
            _answer = f =>
            {
                // The dialog is filled in from inside the answer, before its OK button is clicked.
                // Friday is unchecked and the day after the start is added as a non-working date.
                Find<CheckBox>(f, "chkFriday").Checked = false;
                Find<DateTimePicker>(f, "dtpDate").Value = holiday;
                Find<Button>(f, "cmdAdd").PerformClick();
                return DialogResult.OK;
            };
            Menu(leaf, "setWorkingDaysToolStripMenuItem");

            TimeboxWorkingDaysDTO days = Timeboxes.GetTimeboxWorkingDays(leaf);
            Assert.Equal(new[] { "Set Timebox Working Days" }, _shown);
            // With Friday unchecked, four working days remain in the seven-character week.
            Assert.Equal("1111000", days.WorkingWeek.ToString());
            Assert.Contains(holiday, days.NonWorkingDays);
        }

        [Fact]
        public void ALeafsWorkflowButtonsGoLiveCloseAndReopenWithCommentsInTheNotesButDoNotCloseWhileATaskIsOpen()
        {
            using (new BehindTheTreeLicenceCheck())
            {
                int leaf = AddFromMenu(0, "leafTimeboxToolStripMenuItem");
                TimeboxWorkflowView workflow = Find<TimeboxWorkflowView>(Window(leaf), "workflow");
                Func<string, RadioButton> button = n => Find<RadioButton>(workflow, n);
                // Only the close dialog's title starts with "Close". The reopen dialog gets
                // "again".
                _answer = f => { Find<TextBox>(f, "txtComments").Text = f.Text.StartsWith("Close") ? "done" : "again"; return DialogResult.OK; };

                Assert.False(button("rbClosed").Enabled);
                button("rbLive").PerformClick();
                Assert.Equal(TimeboxStatus.LIVE, Timeboxes.GetTimebox(leaf).Status);
                button("rbClosed").PerformClick();
                Assert.Equal(TimeboxStatus.CLOSED, Timeboxes.GetTimebox(leaf).Status);
                Assert.False(button("rbSetup").Enabled);
                button("rbLive").PerformClick();
                Assert.Equal(TimeboxStatus.LIVE, Timeboxes.GetTimebox(leaf).Status);
                Assert.Equal(new[] { "Close Timebox", "Reopen Timebox" }, _shown);
                // Each comment is appended on a new line with its action as prefix.
                Assert.Equal(Environment.NewLine + "Closed: done" + Environment.NewLine + "Reopened: again", Timeboxes.GetTimebox(leaf).Notes);

                _main.Model.GetTaskFacade().CreateNewTask(leaf, 0, TaskType.TASK);
                // The refusal escapes the click, and both the status and the checked button stay
                // Live.
                Assert.Throws<TasksNotAllClosedException>(() => button("rbClosed").PerformClick());
                Assert.Equal(TimeboxStatus.LIVE, Timeboxes.GetTimebox(leaf).Status);
                Assert.True(button("rbLive").Checked);
            }
        }

        [Fact]
        public void TheDashboardShowsTheSelectedTimeboxDialsColouredByTheCutoffs()
        {
            int leaf = NewLeaf();
            // The cutoffs are set before the node is clicked, because the dials are coloured at
            // that point.
            TimeboxerConfiguration.TimeboxAlertCutoffs = new TimeboxAlertCutoffs(80, 100, 60, 80);
            var resources = _main.Model.GetResourceFacade();
            var rc = resources.CreateNewResourceCommitment(resources.CreateNewResource(new ResourceDTO("Ann")).Id, leaf);   // 10 days
            TaskDTO task = _main.Model.GetTaskFacade().CreateNewTask(leaf, 0, TaskType.TASK);
            task.InitialEstimate = 9;
            _main.Model.GetTaskFacade().UpdateTask(task, null);
            _main.Model.GetTaskFacade().AssignResourceCommitment(task.Id, rc.Id);
            Call(Tree.Parent, "Tree_NodeMouseClick", Tree, new TreeNodeMouseClickEventArgs(Node(leaf), MouseButtons.Left, 1, 0, 0));

            PieChartComponent load = Find<PieChartComponent>(_main, "pieLoad"), musts = Find<PieChartComponent>(_main, "pieMusts");
            Func<PieChartComponent, Color> colour = d => (Color)typeof(PieChartComponent).GetField("_color", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(d);
            // Load is 9 estimated days against the 10 committed, giving 90%.
            Assert.Equal(new[] { "Load 90%", "Musts 100%" }, new[] { load.Text, musts.Text });
            // The load of 90 lies between 80 and 100, so it is orange. The musts at 100 lie above
            // both 60 and 80, so they are red.
            Assert.Equal(new[] { Color.Orange, Color.Red }, new[] { colour(load), colour(musts) });
        }

        [Fact]
        public void TheReportItemsOpenTheirForms()
        {
            int leaf = NewLeaf();
            Menu(leaf, "tbStatusToolStripMenuItem");
            Assert.Single(_shown);
        }

        [Fact]
        public void AViewWhoseTimeboxIsNotDisplayedIsUpdatedOnlyOnceItIs()
        {
            int composite = AddFromMenu(0, "compsiteTimeboxToolStripMenuItem");
            AddFromMenu(0, "compsiteTimeboxToolStripMenuItem");   // now displayed
            ListView list = Find<TimeboxListView>(Window(composite), "lvwTimeboxes");

            NewLeaf(composite);
            Assert.Empty(list.Items);

            // Displaying the composite applies the change held back while it was hidden.
            _main.DisplayState.DisplayedTimeboxId = composite;
            Assert.Single(list.Items);
        }

        [Fact]
        public void ARightClickedNodesMenuActsOnThatNodeAndNotOnTheOneSelectedBefore()
        {
            int selected = NewLeaf(), clicked = NewLeaf();
            Tree.SelectedNode = Node(selected);
            Point p = Node(clicked).Bounds.Location + new Size(2, 2);
            // wParam 2 marks the right button as held during the press.
            foreach (int msg in new[] { 0x204, 0x205 })   // WM_RBUTTONDOWN, WM_RBUTTONUP, as the tree receives them
                Call(Tree, "WndProc", Message.Create(Tree.Handle, msg, (IntPtr)(msg == 0x204 ? 2 : 0), (IntPtr)(p.Y << 16 | p.X)));
            ((ToolStripItem)typeof(TimeboxMenu).GetField("removeTimeboxToolStripMenuItem", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Tree.ContextMenuStrip)).PerformClick();
            Tree.ContextMenuStrip.Close();
            Assert.NotNull(Timeboxes.GetTimebox(selected));
            Assert.Null(Timeboxes.GetTimebox(clicked));
        }

        [Fact]
        public void DoubleClickingATimeboxWhoseWindowIsOpenBringsThatWindowForward()
        {
            int first = AddFromMenu(0, "compsiteTimeboxToolStripMenuItem");
            AddFromMenu(0, "compsiteTimeboxToolStripMenuItem");   // its window is now in front
            Call(Tree.Parent, "Tree_NodeMouseDoubleClick", Tree, new TreeNodeMouseClickEventArgs(Node(first), MouseButtons.Left, 2, 0, 0));
            Assert.Same(Window(first), _main.ActiveMdiChild);
        }

        [Fact]
        public void ATaskCellOfALeafsSummaryTreeIsEditedInPlaceAndTheValueStoredInTheTask()
        {
            using (new BehindTheTreeLicenceCheck())
            {
                int leaf = NewLeaf();
                int id = _main.Model.GetTaskFacade().CreateNewTask(leaf, 0, TaskType.TASK).Id;
                Call(Tree.Parent, "Tree_NodeMouseDoubleClick", Tree, new TreeNodeMouseClickEventArgs(Node(leaf), MouseButtons.Left, 2, 0, 0));
                TaskListViewEx tasks = Find<TaskListViewEx>(Window(leaf), "lvwTasks");

                Assert.True(tasks.FirstItem.Cells[1].Edit());   // the estimate, as a click on it or F2 starts
                TextBox box = tasks.Controls.OfType<TextBox>().Single();
                box.Text = "5";
                Call(box, "OnKeyDown", new KeyEventArgs(Keys.Return));
                // Queued messages are run so the edit finishes before the checks.
                Application.DoEvents();

                Assert.Equal(5, _main.Model.GetTaskFacade().GetTask(id).InitialEstimate);
                Assert.True(box.IsDisposed);
            }
        }

        [Fact]
        public void AClosedLeafWindowsViewsHearNothingMore()
        {
            using (new BehindTheTreeLicenceCheck())
            {
                int leaf = AddFromMenu(0, "leafTimeboxToolStripMenuItem");
                TextBox title = Find<TextBox>(Window(leaf), "txtTitle");
                AddFromMenu(0, "compsiteTimeboxToolStripMenuItem");   // now displayed
                TimeboxDTO tb = Timeboxes.GetTimebox(leaf);
                tb.Title = "Sprint B";
                Timeboxes.UpdateTimebox(tb);   // held for the leaf's views while hidden
                Window(leaf).Close();

                new TimeboxHierarchyController(_main).OpenTimebox(leaf);
                Assert.Equal("Sprint B", Window(leaf).Text);
                // The text box belongs to the closed window's view. It must keep its old text, so
                // that view no longer receives updates.
                Assert.NotEqual("Sprint B", title.Text);
                Assert.Empty(_shown);
            }
        }
    }
}

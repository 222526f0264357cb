using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using UniError;
using Unity.TimeboxerApp.GUI;
using Unity.TimeboxerApp.GUI.CustomComponents;
using Unity.TimeboxerApp.GUI.Dialog;
using Unity.TimeboxerApp.GUI.Menu;
using Unity.TimeboxerApp.Properties;
using Unity.TimeboxerCore;
using Unity.TimeboxerCore.DTO;
using XPTable.Models;
using Xunit;
using static Timeboxer.Tests.FormTestHelpers;

namespace Timeboxer.Tests
{
    /// <summary>
    /// The task jobs on a composite's Tasks tab (its task list and task menu), the task dialog and
    /// the custom attribute dialog, on the main window as Main creates it after its beta check.
    /// The jobs only a leaf's window offers (its Summary tree, Copy) begin behind the tree's licence
    /// check. Each modal box is answered by the next queued action.
    /// </summary>
    public class TaskTests : IDisposable
    {
        private readonly MDIMain _main;
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();
        private readonly Queue<Action<Form>> _dialogs = new Queue<Action<Form>>();
        private readonly List<string> _shown = new List<string>();
        private Form _current;
        private readonly TimeboxDTO _composite, _leaf;

        public TaskTests()
        {
            Settings.Default.ShowNewProjectWizard = false;
            Settings.Default.CheckForUpdatesOnStartup = false;
            UniErrorHandler.GetInstance().LoadMessages(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UniErrorMessages.xml"));
            UniErrorHandler.GetInstance().DisplayErrors = true;
            _main = new MDIMain();
            _main.Show();
            _timer.Interval = 50;
            _timer.Tick += (s, e) =>
            {
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
                if (top != null && top != _current && top.Text == "Timebox Mentor") { _current = top; _shown.Add(top.Text); top.BeginInvoke((Action<Form>)(f => Press(f, DialogResult.OK)), top); return; }
                if (top == null || top == _current || _dialogs.Count == 0) return;
                _current = top;
                _shown.Add(top.Text);
                top.BeginInvoke(_dialogs.Dequeue(), top);   // after this tick, so a box it opens is answered too
            };
            _timer.Start();
            _composite = Timeboxes.CreateNewTimebox(TimeboxType.COMPOSITE, 0);
            _leaf = Timeboxes.CreateNewTimebox(TimeboxType.LEAF, _composite.Id);
        }

        public void Dispose()
        {
            _dialogs.Clear();
            _dialogs.Enqueue(f => Press(f, DialogResult.No));   // not saved
            _main.Close();
            _timer.Dispose();
            _main.Dispose();
        }

        private TimeboxerModel.TimeboxFacade Timeboxes => _main.Model.GetTimeboxFacade();
        private TimeboxerModel.TaskFacade Tasks => _main.Model.GetTaskFacade();

        /// <summary>Opens the timebox's window as the tree does and gives its Tasks tab's list.</summary>
        private TaskSummaryView TasksTab(TimeboxDTO timebox)
        {
            new TimeboxController(_main, timebox.Id).ShowView();
            Application.DoEvents();
            FormTimebox form = _main.MdiChildren.OfType<FormTimebox>().Last();
            _main.DisplayState.DisplayedTimeboxId = timebox.Id;
            return AllControls(form).OfType<TaskSummaryView>().Single();
        }

        /// <summary>Opens the leaf's window as a double-click in the Timeboxes tree does and gives its Summary tab's tree.</summary>
        private TaskListViewEx SummaryTree(TimeboxDTO leaf)
        {
            new TimeboxHierarchyController(_main).OpenTimebox(leaf.Id);
            Application.DoEvents();
            return AllControls(_main.MdiChildren.OfType<FormTimebox>().Single(f => f.TimeboxId == leaf.Id)).OfType<TaskListViewEx>().Single();
        }

        private static string[] Names(ListView list) => list.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(n => n).ToArray();

        /// <summary>Right-clicks the list over the named task (none: empty space) with the named tasks selected.</summary>
        private static TaskMenu OpenMenu(TaskSummaryView list, string clicked, params string[] selected)
        {
            foreach (ListViewItem i in list.Items) i.Selected = selected.Contains(i.Text);
            ListViewItem at = list.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == clicked);
            Point p = at == null ? new Point(5, list.ClientSize.Height - 5) : new Point(at.Bounds.X + 5, at.Bounds.Y + at.Bounds.Height / 2);
            Cursor.Position = list.PointToScreen(p);
            TaskMenu menu = (TaskMenu)list.ContextMenuStrip;
            menu.Show(list, p);
            Application.DoEvents();
            return menu;
        }

        private static ToolStripMenuItem Item(ToolStrip strip, string text) =>
            strip.Items.OfType<ToolStripMenuItem>().First(i => i.Text == text);

        private TaskDTO NewTask(int timeboxId, string name)
        {
            TaskDTO t = Tasks.CreateNewTask(timeboxId, 0, TaskType.TASK);
            t.Name = name;
            Tasks.UpdateTask(t, null);
            return Tasks.GetTask(t.Id);
        }

        /// <summary>Answers the task dialog: names the task and presses OK.</summary>
        private static Action<Form> Named(string name) => f => { Find<TextBox>(f, "txtName").Text = name; Press(f, DialogResult.OK); };

        [Fact]
        public void TasksTabAddsTasksRequirementsSubTasksAndUnallocatedOnes()
        {
            NewTask(0, "Spare");
            TaskSummaryView list = TasksTab(_composite);
            _dialogs.Enqueue(Named("Design"));
            Item(Item(OpenMenu(list, null), "Add Task").DropDown, "<new>").PerformClick();
            _dialogs.Enqueue(Named("Goal"));
            Item(Item(OpenMenu(list, null), "Add Requirement").DropDown, "<new>").PerformClick();
            _dialogs.Enqueue(Named("Detail"));
            Item(Item(OpenMenu(list, "Design", "Design"), "Add Task").DropDown, "<new>").PerformClick();
            Item(Item(OpenMenu(list, null), "Add Task").DropDown, "Spare").PerformClick();

            Assert.Equal(new[] { "Design", "Detail", "Goal", "Spare" }, Names(list));
            IList<TaskDTO> tasks = Tasks.CascadedGetTasks(_composite.Id);
            Assert.All(tasks, t => Assert.Equal(_composite.Id, t.ParentTimeboxId));
            Assert.Equal(TaskType.REQUIREMENT, tasks.Single(t => t.Name == "Goal").TaskType);
            Assert.Equal(tasks.Single(t => t.Name == "Design").Id, tasks.Single(t => t.Name == "Detail").ParentTaskId);

            // A click on Add Requirement itself only opens its submenu.
            _dialogs.Enqueue(Named("Stray"));
            Item(OpenMenu(list, null), "Add Requirement").PerformClick();
            Assert.Equal(4, Tasks.CascadedGetTasks(_composite.Id).Count);
        }

        [Fact]
        public void TasksTabRemovesFromTimeboxAndDeletes()
        {
            TaskDTO spare = NewTask(_leaf.Id, "Spare"), old = NewTask(_leaf.Id, "Old");
            TaskSummaryView list = TasksTab(_composite);
            Assert.False(Item(OpenMenu(list, null), "Remove").Enabled);
            Item(OpenMenu(list, "Spare", "Spare"), "Remove").PerformClick();
            Assert.Equal(0, Tasks.GetTask(spare.Id).ParentTimeboxId);
            Item(OpenMenu(list, "Old", "Old"), "Delete").PerformClick();
            Assert.Null(Tasks.GetTasks(0).Concat(Tasks.GetTasks(_leaf.Id)).FirstOrDefault(t => t.Id == old.Id));
            Assert.Empty(list.Items);
        }

        [Fact]
        public void AmendDialogSavesValuesAndAllocationAndCancelAsksFirst()
        {
            CustomTaskAttributeDTO points = Tasks.CreateNewCustomTaskAttribute("Points", typeof(int));
            ResourceDTO ann = _main.Model.GetResourceFacade().CreateNewResource(new ResourceDTO("Ann"));
            _main.Model.GetResourceFacade().CreateNewResourceCommitment(ann.Id, _leaf.Id);
            TaskDTO task = NewTask(_leaf.Id, "Report");
            TaskSummaryView list = TasksTab(_composite);
            string refused = null;
            _dialogs.Enqueue(f =>
            {
                Find<TextBox>(f, "txtName").Text = "Final report";
                Find<TextBox>(f, "txtCurrentEstimate").Text = "four";   // refused, and the dialog stays open
                _dialogs.Enqueue(e => { refused = Find<Label>(e, "lblCause").Text; Press(e, DialogResult.OK); });
                Press(f, DialogResult.OK);
                Find<TextBox>(f, "txtCurrentEstimate").Text = "4";
                ComboBox moscow = Find<ComboBox>(f, "cmbMoSCoW");
                moscow.SelectedItem = moscow.Items.Cast<object>().First(i => i.ToString().StartsWith("M"));
                Table resources = Find<Table>(f, "lvwResourceActuals");
                resources.ContextMenuStrip.Show(resources, new Point(5, 5));
                ((ToolStripMenuItem)resources.ContextMenuStrip.Items[0]).DropDownItems.Cast<ToolStripItem>().FirstOrDefault(i => i.Text.Contains("Ann"))?.PerformClick();
                resources.ContextMenuStrip.Close();
                Find<Table>(f, "lvwCustomTaskAttributes").TableModel.Rows[0].Cells[2].Text = "8";
                Press(f, DialogResult.OK);
            });
            Item(OpenMenu(list, "Report", "Report"), "Amend").PerformClick();

            Assert.Equal("Input string was not in a correct format.", refused);
            TaskDTO saved = Tasks.GetTask(task.Id);
            Assert.Equal(new object[] { "Final report", 4.0, MoSCoW.MUST }, new object[] { saved.Name, saved.InitialEstimate, saved.MoSCoW });
            Assert.Equal(8, Tasks.GetCTAValue(task.Id, points.Id).Value);
            Assert.Equal(4.0, _main.Model.GetResourceFacade().GetResourceCommitmentTaskAllocations(saved).Single().ActualDurationRemaining);
            Assert.Equal(new[] { "Final report" }, Names(list));

            // Cancel after a change asks whether to save; No keeps the task as it was.
            _shown.Clear();
            _dialogs.Enqueue(f =>
            {
                TextBox estimate = Find<TextBox>(f, "txtCurrentEstimate");
                estimate.Text = "5";
                typeof(Control).GetMethod("OnLeave", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(estimate, new object[] { EventArgs.Empty });
                Press(f, DialogResult.Cancel);
            });
            _dialogs.Enqueue(f => Press(f, DialogResult.No));
            Item(OpenMenu(list, "Final report", "Final report"), "Amend").PerformClick();
            Assert.Equal(2, _shown.Count);
            Assert.Equal(4.0, Tasks.GetTask(task.Id).InitialEstimate);
        }

        [Fact]
        public void CustomAttributesAreMaintainedAndOfferedInTheTaskDialog()
        {
            TaskSummaryView list = TasksTab(_composite);
            int rows = -1;
            _dialogs.Enqueue(f =>
            {
                TextBox name = AllControls(f).OfType<TextBox>().Single();
                ComboBox type = AllControls(f).OfType<ComboBox>().Single();
                ListView attributes = AllControls(f).OfType<ListView>().Single();
                Func<string, Button> button = t => AllControls(f).OfType<Button>().Single(b => b.Text == t);
                name.Text = "Cost"; type.SelectedItem = "Integer"; button("Add").PerformClick();
                name.Text = "Temp"; button("Add").PerformClick();
                attributes.Items[0].Selected = true;
                name.Text = "Budget"; type.SelectedItem = "Decimal"; button("Update").PerformClick();
                attributes.Items[1].Selected = true; button("Delete").PerformClick();
                rows = attributes.Items.Count;
                f.Close();
            });
            Item(OpenMenu(list, null), "Custom Attributes...").PerformClick();

            Assert.Equal(1, rows);
            CustomTaskAttributeDTO cta = Tasks.GetCustomTaskAttributes().Single();
            Assert.Equal(new object[] { "Budget", typeof(double) }, new object[] { cta.Name, cta.Type });
            string offered = null;
            _dialogs.Enqueue(f => { offered = Find<Table>(f, "lvwCustomTaskAttributes").TableModel.Rows[0].Cells[1].Text; Press(f, DialogResult.OK); });
            Item(Item(OpenMenu(list, null), "Add Task").DropDown, "<new>").PerformClick();
            Assert.Equal("Budget", offered);
        }

        [Fact]
        public void PastedRowsBecomeTasksAskingForUnknownResourcesAndBadRowsAreRefused()
        {
            TaskSummaryView list = TasksTab(_composite);
            Clipboard.SetText("Build\t2\tS\tZed\r\nTest\t1\tC\t\r\n");
            _dialogs.Enqueue(f => Press(f, DialogResult.Yes));   // add Zed
            ToolStripMenuItem paste = Item(OpenMenu(list, null), "&Paste (Ctrl+V)");
            Assert.True(paste.Enabled);
            paste.PerformClick();
            Assert.Equal(new[] { "Build", "Test" }, Names(list));
            TaskDTO build = Tasks.CascadedGetTasks(_composite.Id).Single(t => t.Name == "Build");
            Assert.Equal(new object[] { 2.0, MoSCoW.SHOULD }, new object[] { build.InitialEstimate, build.MoSCoW });
            Assert.Contains(_main.Model.GetResourceFacade().GetResourceCommitments(build.Id), rc => _main.Model.GetResourceFacade().GetResource(rc.ResourceId).FullName == "Zed");

            Clipboard.SetText("More\t1\tM\r\nWrong\tlots\tM\r\n");
            string cause = null;
            _dialogs.Enqueue(f => { cause = Find<Label>(f, "lblCause").Text; Press(f, DialogResult.OK); });
            Item(OpenMenu(list, null), "&Paste (Ctrl+V)").PerformClick();
            Assert.Equal("The pasted tasks could not be imported: Initial estimate (column 2) not numeric.", cause);
            Assert.Equal(2, Tasks.CascadedGetTasks(_composite.Id).Count);

            // With nothing to paste, Paste is off on the project's list of unallocated tasks too.
            Clipboard.Clear();
            Assert.False(Item(OpenMenu(TasksTab(Timeboxes.GetTimebox(0)), null), "&Paste (Ctrl+V)").Enabled);
        }

        [Fact]
        public void TaskDroppedOnAnotherTasksTabMovesAndSplitsIntoIRC()
        {
            TaskDTO task = NewTask(_leaf.Id, "Model"), plan = NewTask(_leaf.Id, "Plan");
            TimeboxDTO other = Timeboxes.CreateNewTimebox(TimeboxType.COMPOSITE, 0);
            TaskDTO dragged = (TaskDTO)TasksTab(_composite).Items.Cast<ListViewItem>().Single(i => i.Text == "Model").Tag;
            TaskSummaryView target = TasksTab(other);
            DragEventArgs drop = new DragEventArgs(new DataObject(dragged), 0, 0, 0, DragDropEffects.All, DragDropEffects.Move);
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new object[] { drop });
            Assert.Equal(other.Id, Tasks.GetTask(task.Id).ParentTimeboxId);
            Assert.Equal(new[] { "Model" }, Names(target));

            // The menu's Split To IRC item is hidden by its designer code: split through the controller.
            new TimeboxController(_main, _composite.Id).SplitTaskIntoIRC(Tasks.GetTask(plan.Id));
            Assert.Equal(new[] { DsdmStage.INVESTIGATE, DsdmStage.REFINE, DsdmStage.CONSOLIDATE },
                Tasks.GetTasks(_leaf.Id, plan.Id).Select(t => t.DSDMStage).OrderBy(s => s).ToArray());
        }

        [Fact]
        public void TheLeafsSummaryTreeListsTasksUnderTheirParentsAndCopiesTheSelectedOnes()
        {
            TaskDTO design = NewTask(_leaf.Id, "Design"), sketch = Tasks.CreateNewTask(_leaf.Id, design.Id, TaskType.TASK);
            sketch.Name = "Sketch";
            sketch.InitialEstimate = 1.5;
            Tasks.UpdateTask(sketch, null);
            NewTask(_leaf.Id, "Build");
            using (new BehindTheTreeLicenceCheck())
            {
                TaskListViewEx tree = SummaryTree(_leaf);
                List<string> rows = new List<string>();
                for (Alnonix.SftTreeNET.ItemClass item = tree.FirstItem; item != null; item = item.Next)
                    rows.Add(new string('-', item.Level) + item.Cells[0].Text);
                Assert.Equal(new[] { "Design", "-Sketch", "Build" }, rows);

                tree.FirstItem.Next.Selected = true;
                Point at = tree.PointToScreen(new Point(5, 5));                // a right-click's WM_CONTEXTMENU opens the menu
                Message m = Message.Create(tree.Handle, 0x7B, tree.Handle, (IntPtr)((at.Y << 16) | at.X));
                typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, new object[] { m });
                TaskMenu menu = (TaskMenu)tree.ContextMenuStrip;
                Item(menu, "&Copy (Ctrl+C)").PerformClick();
                menu.Close();
                Assert.Equal("Sketch\t1.5\tM\t\r\n", Clipboard.GetText());
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Unity.TimeboxerApp.GUI;
using Unity.TimeboxerApp.GUI.CustomComponents;
using Unity.TimeboxerApp.GUI.Dialog;
using Unity.TimeboxerApp.GUI.Menu;
using Unity.TimeboxerApp.Properties;
using Unity.TimeboxerCore;
using Unity.TimeboxerCore.DTO;
using Xunit;

namespace Timeboxer.Tests
{
    /// <summary>
    /// The task jobs through the task menu, the task dialog, the custom attribute dialog and the
    /// timebox controller, on the main window. Modal dialogs are worked by <see cref="_answer"/>.
    /// </summary>
    public class TaskTests : IDisposable
    {
        private readonly MDIMain _main;
        private readonly List<string> _shown = new List<string>();
        private Func<Form, DialogResult> _answer = f => DialogResult.OK;
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();
        private readonly HashSet<Form> _answered = new HashSet<Form>();
        private readonly TimeboxDTO _leaf;

        public TaskTests()
        {
            Settings.Default.ShowNewProjectWizard = false;
            Settings.Default.CheckForUpdatesOnStartup = false;
            _main = new MDIMain();
            _main.Show();
            _leaf = Timeboxes.CreateNewTimebox(TimeboxType.LEAF, 0);
            _timer.Interval = 50;
            _timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (!f.Visible || !f.Modal) { _answered.Remove(f); continue; }
                    if (!_answered.Add(f)) continue;
                    _shown.Add(f.Text);
                    DialogResult r = _answer(f);
                    Button b = All(f).OfType<Button>().FirstOrDefault(c => c.DialogResult == r);
                    if (b != null) b.PerformClick(); else if (r != DialogResult.None) f.Close();
                }
            };
            _timer.Start();
        }

        public void Dispose()
        {
            _answer = f => DialogResult.No;
            _main.Close();
            _timer.Dispose();
            _main.Dispose();
        }

        private TimeboxerModel.TimeboxFacade Timeboxes => _main.Model.GetTimeboxFacade();
        private TimeboxerModel.TaskFacade Tasks => _main.Model.GetTaskFacade();

        private static IEnumerable<Control> All(Control c) =>
            c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        private static T Find<T>(Control c, string name) where T : Control => (T)c.Controls.Find(name, true)[0];

        /// <summary>Opens the shared task menu on the leaf with the given selection.</summary>
        private TaskMenu OpenMenu(params TaskDTO[] selected)
        {
            TaskMenu menu = _main.TaskMenu;
            menu.Timebox = Timeboxes.GetTimebox(_leaf.Id);
            menu.Tasks.Clear();
            foreach (TaskDTO t in selected) menu.Tasks.Add(t);
            menu.Show(_main, 10, 10);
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
            return t;
        }

        [Fact]
        public void TaskMenuAddsAllocatesRemovesAndDeletesTasks()
        {
            TaskDTO spare = NewTask(0, "Spare");
            TaskMenu menu = OpenMenu();
            Item(Item(menu, "Add Task").DropDown, "<new>").PerformClick();
            Item(OpenMenu(), "Add Task").DropDownItems.OfType<ToolStripMenuItem>().First(i => i.Text == "Spare").PerformClick();
            Assert.Equal(2, Tasks.GetTasks(_leaf.Id).Count);

            TaskDTO added = Tasks.GetTasks(_leaf.Id).First(t => t.Name != "Spare");
            Assert.False(Item(OpenMenu(), "Remove").Enabled);
            Item(OpenMenu(Tasks.GetTask(spare.Id)), "Remove").PerformClick();
            Assert.Equal(0, Tasks.GetTask(spare.Id).ParentTimeboxId);
            Item(OpenMenu(added), "Delete").PerformClick();
            Assert.Empty(Tasks.GetTasks(_leaf.Id));
            menu.Close();
        }

        [Fact]
        public void AmendDialogSavesValuesAndCancelAsksFirst()
        {
            CustomTaskAttributeDTO points = Tasks.CreateNewCustomTaskAttribute("Points", typeof(int));
            TaskDTO task = NewTask(_leaf.Id, "Report");
            _answer = f =>
            {
                if (!(f is SetTaskValuesDialog)) return DialogResult.OK;
                Find<TextBox>(f, "txtName").Text = "Final report";
                Find<TextBox>(f, "txtCurrentEstimate").Text = "4";
                Find<ComboBox>(f, "cmbMoSCoW").SelectedItem = "Must";
                XPTable.Models.Table ctas = Find<XPTable.Models.Table>(f, "lvwCustomTaskAttributes");
                ctas.TableModel.Rows[0].Cells[2].Text = "8";
                return DialogResult.OK;
            };
            new TimeboxController(_main, _leaf.Id).UpdateTaskUsingDialog(task.Id);

            TaskDTO saved = Tasks.GetTask(task.Id);
            Assert.Equal("Final report", saved.Name);
            Assert.Equal(4, saved.InitialEstimate);
            Assert.Equal(MoSCoW.MUST, saved.MoSCoW);
            Assert.Equal(8, Tasks.GetCTAValue(task.Id, points.Id).Value);

            // Cancel after a change asks whether to save; No keeps the task as it was.
            _shown.Clear();
            _answer = f =>
            {
                if (f is SetTaskValuesDialog) { Find<TextBox>(f, "txtName").Text = "Other"; return DialogResult.Cancel; }
                return DialogResult.No;
            };
            TimeboxController controller = new TimeboxController(_main, _leaf.Id);
            controller.CreateNewTaskUsingDialog(0, TaskType.TASK);
            Assert.Contains("Edit Task", _shown);
            Assert.Single(Tasks.GetTasks(_leaf.Id));
        }

        [Fact]
        public void CustomAttributesAreMaintainedAndShownAsColumns()
        {
            _answer = f =>
            {
                if (!(f is MaintainCustomTaskAttributesDialog)) return DialogResult.OK;
                TextBox name = All(f).OfType<TextBox>().Single();
                ComboBox type = All(f).OfType<ComboBox>().Single();
                ListView list = All(f).OfType<ListView>().Single();
                Func<string, Button> button = t => All(f).OfType<Button>().Single(b => b.Text == t);
                name.Text = "Cost"; type.SelectedItem = "Integer"; button("Add").PerformClick();
                name.Text = "Temp"; button("Add").PerformClick();
                list.Items[0].Selected = true;
                name.Text = "Budget"; type.SelectedItem = "Decimal"; button("Update").PerformClick();
                list.Items[1].Selected = true; button("Delete").PerformClick();
                Assert.Single(list.Items);
                return DialogResult.OK;
            };
            Item(OpenMenu(), "Custom Attributes...").PerformClick();

            CustomTaskAttributeDTO cta = Tasks.GetCustomTaskAttributes().Single();
            Assert.Equal("Budget", cta.Name);
            Assert.Equal(typeof(double), cta.Type);

            TaskListViewEx tree = new TaskListViewEx();
            tree.Headers.Rows = 1;
            tree.Initialise(new TimeboxController(_main, _leaf.Id), _main.Model, _main.DisplayState);
            tree.SetupCustomColumns();
            Assert.Equal(2, tree.Columns.Count);
            Assert.Equal("Budget", tree.Headers[0, 1].Text);
        }

        [Fact]
        public void CopiedTasksPasteBackAndBadRowsAreRefused()
        {
            TaskDTO task = NewTask(_leaf.Id, "Build");
            task.InitialEstimate = 2;
            task.MoSCoW = MoSCoW.SHOULD;
            Tasks.UpdateTask(task, null);
            TimeboxController controller = new TimeboxController(_main, _leaf.Id);
            TaskListViewEx tree = new TaskListViewEx();
            tree.Headers.Rows = 1;
            tree.Initialise(controller, _main.Model, _main.DisplayState);
            tree.Headers[0, 0].TagString = "Name";
            tree.ReloadView();
            tree.FirstItem.Selected = true;
            Assert.Equal("Build", tree.FirstItem.Cells[0].Text);

            tree.TaskListView_Copying(this, EventArgs.Empty);
            Assert.Equal("Build\t2\tS\t\r\n", Clipboard.GetText());
            Item(OpenMenu(), "&Paste (Ctrl+V)").PerformClick();
            TaskDTO pasted = Tasks.GetTasks(_leaf.Id).Single(t => t.Id != task.Id);
            Assert.Equal(new object[] { "Build", 2.0, MoSCoW.SHOULD }, new object[] { pasted.Name, pasted.InitialEstimate, pasted.MoSCoW });

            UniError.UniErrorHandler.GetInstance().LoadMessages(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UniErrorMessages.xml"));
            UniError.UniErrorHandler.GetInstance().DisplayErrors = false;
            controller.ImportTasks("Test\tlots\tM\r\n");
            Assert.Equal(2, Tasks.GetTasks(_leaf.Id).Count);
        }

        [Fact]
        public void TasksMoveToAnotherTimeboxAndSplitIntoIRC()
        {
            TaskDTO task = NewTask(_leaf.Id, "Model");
            TimeboxDTO other = Timeboxes.CreateNewTimebox(TimeboxType.LEAF, 0);
            new TimeboxController(_main, other.Id).UpdateTasks(new List<TaskDTO> { task });
            Assert.Equal(other.Id, Tasks.GetTask(task.Id).ParentTimeboxId);

            new TimeboxController(_main, other.Id).SplitTaskIntoIRC(Tasks.GetTask(task.Id));
            Assert.Equal(new[] { DsdmStage.INVESTIGATE, DsdmStage.REFINE, DsdmStage.CONSOLIDATE },
                Tasks.GetTasks(other.Id, task.Id).Select(t => t.DSDMStage).OrderBy(s => s).ToArray());
        }
    }
}

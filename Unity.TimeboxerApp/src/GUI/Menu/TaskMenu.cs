/*
 * Provides a right-click menu over a timebox's task list. The owner sets Timebox and ClickedTask,
 * fills the list returned by Tasks with the selected tasks, and must call Initialise first, since
 * Initialise creates that list and stores the main window. On each open, Menu_Opened first enables
 * every item and then disables items according to the selection count, the timebox (null, id 0, or
 * its status) and whether the clipboard holds text. It also rebuilds the Add Task and Add
 * Requirement dropdowns as "<new>" plus the tasks with no timebox, sorted by type. Handlers that
 * loop over several tasks turn model notification off while looping and send a single
 * NotifyChanged afterwards. Adding a task raises TaskAdded, and Copy only raises Copying, leaving
 * the copying to subscribers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Unity.MVC;
using Unity.TimeboxerApp.GUI;
using Unity.TimeboxerCore.DTO;
using Unity.WidgitLibrary;

namespace Unity.TimeboxerApp.GUI.Menu
{
    public class TaskMenu : ContextMenuStripBase
    {
        #region Event

        public event TimeboxerMenuEventHandler Rename
        {
            add
            {
                _renameMenuHandler += value;
            }
            remove
            {
                _renameMenuHandler -= value;
            }
        }

        /// <summary>
        /// Raised by AddTask after a create attempt, carrying the new task's id, or 0 when none was
        /// returned.
        /// </summary>
        public event TaskMenuEventHandler TaskAdded
        {
            add
            {
                _taskAddedMenuHandler += value;
            }
            remove
            {
                _taskAddedMenuHandler -= value;
            }
        }

        /// <summary>
        /// Raised by the Copy item. After Initialise this always has an empty handler subscribed,
        /// so invoking it does not meet a null delegate.
        /// </summary>
        public event EventHandler Copying
        {
            add
            {
                _copyingMenuHandler += value;
            }
            remove
            {
                _copyingMenuHandler -= value;
            }
        }
        #endregion

        #region Fields

        private TimeboxerMenuEventHandler _renameMenuHandler;

        private TaskMenuEventHandler _taskAddedMenuHandler;

        private TimeboxDTO _timebox;
        /// <summary>
        /// Selected tasks. Initialise creates the list empty, the owner fills it through the Tasks
        /// getter, and DeleteTasks empties it.
        /// </summary>
        private IList<TaskDTO> _tasks;
        /// <summary>
        /// Task under the cursor. Its id, or 0 when none, is passed to the controller when a new
        /// task is created.
        /// </summary>
        private TaskDTO _clickedTask;
        private MDIMain _mdiMain;
        private TimeboxerDisplayState _displayState;
        private EventHandler _copyingMenuHandler;

        /// <summary>
        /// Set by Initialise. When true, AddTask opens the create dialog instead of creating the
        /// task directly.
        /// </summary>
        private bool _alwaysAddTasksUsingTaskDialog = false;

        private System.ComponentModel.IContainer components;
        private ToolStripMenuItem addTaskToolStripMenuItem;
        private ToolStripMenuItem removeTaskToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem splitToIRCToolStripMenuItem;
        private ToolStripMenuItem propertiesToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem pasteTasksToolStripMenuItem;
        private ToolStripMenuItem copyTasksToolStripMenuItem;
        private ToolStripMenuItem deleteTaskToolStripMenuItem;
        private ToolStripMenuItem addRequirementToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem customAttributesToolStripMenuItem;

        #endregion

        #region Properties

        /// <summary>
        /// Assigned Timebox
        /// </summary>
        public TimeboxDTO Timebox
        {
            get
            {
                return _timebox;
            }
            set
            {
                _timebox = value;
            }
        }

        public TaskDTO ClickedTask
        {
            get
            {
                return _clickedTask;
            }
            set
            {
                _clickedTask = value;
            }
        }

        /// <summary>
        /// Returns the list itself, so callers change the selection by editing its contents. Before
        /// Initialise it is null.
        /// </summary>
        public IList<TaskDTO> Tasks
        {
            get
            {
                return _tasks;
            }
        }

        #endregion

        #region Constructors

        public TaskMenu()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adding the menu to the container ties the menu's disposal to the container's.
        /// </summary>
        public TaskMenu(System.ComponentModel.IContainer container)
        {
            /// <summary>
            /// Required for Windows.Forms Class Composition Designer support
            /// </summary>
            container.Add(this);

            InitializeComponent();
        }

        #endregion

        #region Initialisation

        /// <summary>
        /// Replaces _tasks with a new empty list, so any earlier selection is dropped. The empty
        /// handlers keep Copying invocable.
        /// </summary>
        public void Initialise(MDIMain mdiMain, TimeboxerDisplayState displayState, bool alwaysAddTasksUsingTaskDialog)
        {
            _tasks = new List<TaskDTO>();
            _displayState = displayState;
            _mdiMain = mdiMain;
            _alwaysAddTasksUsingTaskDialog = alwaysAddTasksUsingTaskDialog;

            _copyingMenuHandler += new EventHandler(TaskMenu_Copying);
            _renameMenuHandler += new TimeboxerMenuEventHandler(TaskMenu_Rename);
        }

        #endregion

        #region Private Event Handlers

        private void TaskMenu_Rename(object sender, TimeboxerMenuEventArgs e)
        {
        }

        private void TaskMenu_Copying(object sender, EventArgs e)
        {
        }

        private void splitToIRCToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _mdiMain.Model.SuppressNotification = true;
            foreach (TaskDTO task in _tasks)
            {
                // Only tasks in the NOT_DSDM stage are split. Other selected tasks
                // are skipped.
                if (task.DSDMStage == DsdmStage.NOT_DSDM)
                {
                    // A new controller is created for each qualifying task, all bound to the
                    // current timebox id.
                    TimeboxController controller = new TimeboxController(_mdiMain, _timebox.Id);
                    controller.SplitTaskIntoIRC(task);
                }
            }
            _mdiMain.Model.SuppressNotification = false;
            _mdiMain.Model.NotifyChanged(ModelChangeType.All);

        }

        private void updateActualsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Amend edits only the first selected task and does nothing when the selection is
            // empty.
            if (_tasks.Count == 0) return;

            TaskDTO task = _tasks[0];
            TimeboxController controller = new TimeboxController(_mdiMain, _timebox.Id);
            controller.UpdateTaskUsingDialog(task.Id);

        }

        private void removeTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same batching as the split: notification stays off while each task is removed, then
            // one All notification follows.
            _mdiMain.Model.SuppressNotification = true;
            foreach (TaskDTO task in _tasks)
            {
                TimeboxController controller = new TimeboxController(_mdiMain, _timebox.Id);
                controller.RemoveTask(task);
            }
            _mdiMain.Model.SuppressNotification = false;
            _mdiMain.Model.NotifyChanged(ModelChangeType.All);
        }

        private void pasteTasksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TimeboxController controller = new TimeboxController(_mdiMain, _timebox.Id);
            // Hands the clipboard's text to the controller's import. Menu_Opened controls when
            // this item is enabled.
            controller.ImportTasks((string)Clipboard.GetData(DataFormats.Text));
        }

        private void copyTasksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Forwards the menu item as sender to the Copying subscribers.
            _copyingMenuHandler(sender, e);
        }

        /// <summary>
        /// Creates a task with a type of TaskType.Task
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void addTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddTask(TaskType.TASK);
        }

        /// <summary>
        /// Creates a task with a type of TaskType.Requirement
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void addRequirementToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddTask(TaskType.REQUIREMENT);
        }

        /// <summary>
        /// Adds a new task of the supplied TaskType. If required, shows a dialog to allow custom attirbutes to be 
        /// entered.
        /// </summary>
        /// <param name="type"></param>
        private void AddTask(TaskType type)
        {
            // Requires _timebox to be set, since its Id is read here.
            TimeboxController controller = new TimeboxController(_mdiMain, _timebox.Id);
            TaskDTO newTask = null;

            if (_alwaysAddTasksUsingTaskDialog)
            {
                newTask = controller.CreateNewTaskUsingDialog(_clickedTask == null ? 0 : _clickedTask.Id, type);
            }
            else
            {
                newTask = controller.CreateNewTask(_clickedTask == null ? 0 : _clickedTask.Id, type);
            }

            // Selects the new task in the shared display state, or clears the selection to 0 when
            // the controller returned null.
            _displayState.SelectedTaskId = newTask == null ? 0 : newTask.Id;
            TaskMenuEventArgs taskMenuEventArgsTask = new TaskMenuEventArgs(newTask == null ? 0 : newTask.Id);

            // Raised only when there is a subscriber, since this delegate gets no default handler.
            if (_taskAddedMenuHandler != null)
            {
                _taskAddedMenuHandler(this, taskMenuEventArgsTask);
            }
        }

        /// <summary>
        /// Attaches existing task to Timebox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void addTaskToTimebox_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            // Tag carries the task that Menu_Opened attached. Setting ParentTimeboxId to the
            // current timebox and saving it moves that task into this timebox.
            TaskDTO task = (TaskDTO)item.Tag;
            task.ParentTimeboxId = Timebox.Id;
            _mdiMain.Model.GetTaskFacade().UpdateTask(task, null);
        }

        #endregion

        /// <summary>
        /// Handles the Opened event - amends the menu to contain existing tasks to add to the selected Timebox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Menu_Opened(object sender, EventArgs e)
        {
            // Ensure all items are enabled
            addTaskToolStripMenuItem.Enabled = true;
            // Everything is re-enabled first so states left over from the previous open do not
            // carry over; the checks below mostly only switch items off.
            addRequirementToolStripMenuItem.Enabled = true;
            removeTaskToolStripMenuItem.Enabled = true;
            propertiesToolStripMenuItem.Enabled = true;
            splitToIRCToolStripMenuItem.Enabled = true;
            pasteTasksToolStripMenuItem.Enabled = true;
            copyTasksToolStripMenuItem.Enabled = true;
            deleteTaskToolStripMenuItem.Enabled = true;


            // if we have no tasks selected, then disable options for a single task
            if (_tasks.Count == 0)
            {
                removeTaskToolStripMenuItem.Enabled = false;
                propertiesToolStripMenuItem.Enabled = false;
                splitToIRCToolStripMenuItem.Enabled = false;
                copyTasksToolStripMenuItem.Enabled = false;
                deleteTaskToolStripMenuItem.Enabled = false;
            }

            // Check the Timebox state; if the clipboard is empty - dont alow paste
            if (_timebox == null)
            {
                // With no timebox there is nothing to add to, paste into, or amend and delete
                // through.
                addTaskToolStripMenuItem.Enabled = false;
                addRequirementToolStripMenuItem.Enabled = false;
                pasteTasksToolStripMenuItem.Enabled = false;
                copyTasksToolStripMenuItem.Enabled = false;
                removeTaskToolStripMenuItem.Enabled = false;
                propertiesToolStripMenuItem.Enabled = false;
                deleteTaskToolStripMenuItem.Enabled = false;
            }
            else if (_timebox.Id == 0)
            {
                // For timebox id 0, Remove is off and Paste depends only on whether the clipboard
                // holds text, while Add stays enabled.
                removeTaskToolStripMenuItem.Enabled = false;
                pasteTasksToolStripMenuItem.Enabled = Clipboard.ContainsData(DataFormats.Text);
            }
            else if (_timebox.Status == (TimeboxStatus.LIVE) ||
                    _timebox.Status == (TimeboxStatus.CLOSED) ||
                !Clipboard.ContainsData(DataFormats.Text))
            {
                pasteTasksToolStripMenuItem.Enabled = false;
            }

            // Both dropdowns are rebuilt on every open so they match the current model and do not
            // accumulate items.
            addTaskToolStripMenuItem.DropDown.Items.Clear();
            addRequirementToolStripMenuItem.DropDown.Items.Clear();

            // Add the new tasks section
            ToolStripMenuItem newTask = new ToolStripMenuItem("<new>");
            ToolStripMenuItem newRequirement = new ToolStripMenuItem("<new>");
            newTask.Click += new EventHandler(addTaskToolStripMenuItem_Click);
            newRequirement.Click += new EventHandler(addRequirementToolStripMenuItem_Click);
            addTaskToolStripMenuItem.DropDown.Items.Add(newTask);
            addRequirementToolStripMenuItem.DropDown.Items.Add(newRequirement);

            // If it's Unallocated Tasks, then don't show details on lower part of menu
            // Also not valid is something if we don't have a Timebox for 
            // some unknown reasons
            if (!(this.Timebox == null || this.Timebox.Id == 0))
            {
                addTaskToolStripMenuItem.DropDown.Items.Add(new ToolStripSeparator());
                addRequirementToolStripMenuItem.DropDown.Items.Add(new ToolStripSeparator());

                // Passing 0 asks for tasks with no parent timebox, the same id that
                // addTaskToTimebox_Click replaces.
                IList<TaskDTO> unallocatedTasks = _mdiMain.Model.GetTaskFacade().GetTasks(0);
                int id = _timebox == null ? 0 : _timebox.Id;
                IList<TaskDTO> allocatedTasks = _mdiMain.Model.GetTaskFacade().GetTasks(id);

                foreach (TaskDTO unallocatedTask in unallocatedTasks)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(unallocatedTask.Name);
                    item.Click += new EventHandler(addTaskToTimebox_Click);
                    item.Tag = unallocatedTask;

                    // Any type other than TASK is listed under Add Requirement.
                    if (unallocatedTask.TaskType == TaskType.TASK)
                    {
                        addTaskToolStripMenuItem.DropDown.Items.Add(item);
                    }
                    else
                    {
                        addRequirementToolStripMenuItem.DropDown.Items.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Internal, so other code in the assembly can trigger the same deletion as the Delete
        /// item. Uses one controller for the whole selection.
        /// </summary>
        internal void DeleteTasks(object sender, EventArgs e)
        {
            TimeboxController controller = new TimeboxController(_mdiMain, _timebox.Id);
            
            _mdiMain.Model.SuppressNotification = true;
            foreach (TaskDTO task in _tasks)
            {
                controller.DeleteTask(task);
            }
            // Cleared only after the loop, because changing a List while a foreach enumerates it
            // throws. Clearing keeps deleted tasks out of the selection.
            _tasks.Clear();

            _mdiMain.Model.SuppressNotification = false;
            _mdiMain.Model.NotifyChanged(ModelChangeType.All);
        }

        private void customAttributesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Dialog.MaintainCustomTaskAttributesDialog dialog = 
                new Dialog.MaintainCustomTaskAttributesDialog(_mdiMain.Model);

            // Notification is held off for as long as the modal dialog is open, then a single
            // TasksAddedOrRemoved notification follows its close.
            _mdiMain.Model.SuppressNotification = true;
            dialog.ShowDialog(_mdiMain);
            _mdiMain.Model.SuppressNotification = false;
            _mdiMain.Model.NotifyChanged(ModelChangeType.TasksAddedOrRemoved);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addTaskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeTaskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.splitToIRCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.pasteTasksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyTasksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteTaskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addRequirementToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.customAttributesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SuspendLayout();
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Bold);
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            this.propertiesToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.propertiesToolStripMenuItem.Text = "Amend";
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.updateActualsToolStripMenuItem_Click);
            // 
            // addTaskToolStripMenuItem
            // 
            this.addTaskToolStripMenuItem.Name = "addTaskToolStripMenuItem";
            this.addTaskToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.addTaskToolStripMenuItem.Text = "Add Task";
            // 
            // removeTaskToolStripMenuItem
            // 
            this.removeTaskToolStripMenuItem.Name = "removeTaskToolStripMenuItem";
            this.removeTaskToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.removeTaskToolStripMenuItem.Text = "Remove";
            this.removeTaskToolStripMenuItem.Click += new System.EventHandler(this.removeTaskToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(181, 6);
            // 
            // splitToIRCToolStripMenuItem
            // 
            this.splitToIRCToolStripMenuItem.Name = "splitToIRCToolStripMenuItem";
            this.splitToIRCToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.splitToIRCToolStripMenuItem.Text = "Split To IRC";
            this.splitToIRCToolStripMenuItem.Visible = false;
            this.splitToIRCToolStripMenuItem.Click += new System.EventHandler(this.splitToIRCToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(181, 6);
            // 
            // pasteTasksToolStripMenuItem
            // 
            this.pasteTasksToolStripMenuItem.Name = "pasteTasksToolStripMenuItem";
            this.pasteTasksToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.pasteTasksToolStripMenuItem.Text = "&Paste (Ctrl+V)";
            this.pasteTasksToolStripMenuItem.Click += new System.EventHandler(this.pasteTasksToolStripMenuItem_Click);
            // 
            // copyTasksToolStripMenuItem
            // 
            this.copyTasksToolStripMenuItem.Name = "copyTasksToolStripMenuItem";
            this.copyTasksToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.copyTasksToolStripMenuItem.Text = "&Copy (Ctrl+C)";
            this.copyTasksToolStripMenuItem.Click += new System.EventHandler(this.copyTasksToolStripMenuItem_Click);
            // 
            // deleteTaskToolStripMenuItem
            // 
            this.deleteTaskToolStripMenuItem.Name = "deleteTaskToolStripMenuItem";
            this.deleteTaskToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.deleteTaskToolStripMenuItem.Text = "Delete";
            this.deleteTaskToolStripMenuItem.Click += new System.EventHandler(this.DeleteTasks);
            // 
            // addRequirementToolStripMenuItem
            // 
            this.addRequirementToolStripMenuItem.Name = "addRequirementToolStripMenuItem";
            this.addRequirementToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.addRequirementToolStripMenuItem.Text = "Add Requirement";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(181, 6);
            // 
            // customAttributesToolStripMenuItem
            // 
            this.customAttributesToolStripMenuItem.Name = "customAttributesToolStripMenuItem";
            this.customAttributesToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.customAttributesToolStripMenuItem.Text = "Custom Attributes...";
            this.customAttributesToolStripMenuItem.Click += new System.EventHandler(this.customAttributesToolStripMenuItem_Click);
            // 
            // cxmTasklist
            // 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.propertiesToolStripMenuItem,
                this.addTaskToolStripMenuItem,
                this.addRequirementToolStripMenuItem,
                this.removeTaskToolStripMenuItem,
                this.toolStripSeparator1,
                this.splitToIRCToolStripMenuItem,
                this.deleteTaskToolStripMenuItem,
                this.toolStripSeparator2,
                this.copyTasksToolStripMenuItem,
                this.pasteTasksToolStripMenuItem,
                this.toolStripSeparator3,
                this.customAttributesToolStripMenuItem });
            this.Name = "cxmTasklist";
            this.Size = new System.Drawing.Size(185, 220);
            this.Opened += new System.EventHandler(this.Menu_Opened);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Carries an id in the protected _id field. This base class exposes no accessor for it;
    /// TaskMenuEventArgs exposes it as TaskId.
    /// </summary>
    public class TimeboxerMenuEventArgs : EventArgs
    {
        protected int _id;

        public TimeboxerMenuEventArgs(int id)
        {
            _id = id;
        }
    }

    public class TaskMenuEventArgs : TimeboxerMenuEventArgs
    {
        public TaskMenuEventArgs(int taskId)
            : base(taskId)
        {
        }

        /// <summary>
        /// Read-write view of the base _id. For events raised by AddTask this is the new task's id,
        /// or 0.
        /// </summary>
        public int TaskId
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }
    }
}

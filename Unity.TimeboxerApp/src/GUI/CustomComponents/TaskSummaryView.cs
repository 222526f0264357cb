using System.Drawing;
using System.Windows.Forms;
using Unity.TimeboxerApp.GUI.Menu;
using Unity.TimeboxerCore;
using Unity.TimeboxerCore.DTO;
using Unity.WidgitLibrary;

namespace Unity.TimeboxerApp.GUI.CustomComponents
{
    /// <summary>
    /// This class is the view class that is used to show tasks for a timebox both
    /// in the browser and in details view.
    /// </summary>
    public class TaskSummaryView : ListViewBase
    {
        private System.ComponentModel.IContainer components;
        private ToolStripMenuItem deleteTaskToolStripMenuItem;
        private ColumnHeader colName;
        private ColumnHeader colDescription;
        private ColumnHeader colTimebox;
        private TaskMenu cxmTasks;

        private TimeboxerModel _tbModel;
        private IDisplayState _displayState;
        private TimeboxController _controller;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Designer Code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colDescription = new System.Windows.Forms.ColumnHeader();
            this.colTimebox = new System.Windows.Forms.ColumnHeader();
            this.cxmTasks = new TaskMenu(this.components);
            this.SuspendLayout();
            // 
            // colName
            // 
            this.colName.Text = "Name";
            // 
            // colDescription
            // 
            this.colDescription.Text = "Description";
            // 
            // colTimebox
            // 
            this.colTimebox.Text = "Timebox";
            // 
            // cxmTasks
            // 
            this.cxmTasks.ClickedTask = null;
            this.cxmTasks.Name = "cxmTasklist";
            this.cxmTasks.Size = new System.Drawing.Size(185, 220);
            this.cxmTasks.Timebox = null;
            this.cxmTasks.Opening += new System.ComponentModel.CancelEventHandler(this.cxmTasks_Opening);
            // 
            // TaskSummaryView
            // 
            this.AllowDrop = true;
            this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colDescription,
            this.colTimebox});
            this.ContextMenuStrip = this.cxmTasks;
            this.View = System.Windows.Forms.View.Details;
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.TaskSummaryView_DragDrop);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TaskSummaryView_MouseDown);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.TaskSummaryView_DragOver);
            this.ResumeLayout(false);

        }

        #endregion


        /// <summary>
        /// Initialise must be called after construction and before LoadTasks or any mouse, menu or
        /// drop handling, because those use the model and controller it sets.
        /// </summary>
        public TaskSummaryView()
        {
            InitializeComponent();
        }

        public TaskSummaryView(System.ComponentModel.IContainer container)
        {
            // Required for Windows.Forms Class Composition Designer support
            container.Add(this);

            InitializeComponent();
        }

        /// <summary>
        /// Initialise method which must be called after the default constructor 
        /// </summary>
        public void Initialise(TimeboxerModel model, TimeboxController controller, IDisplayState displayState, MDIMain mdiMain)
        {
            _tbModel = model;
            _displayState = displayState;
            _controller = controller;
            ((TaskMenu)ContextMenuStrip).Initialise(mdiMain, (TimeboxerDisplayState)_displayState, true);

            // Item images are looked up by key in these lists, so they must be set before items
            // are added.
            SmallImageList = ImageManager.GetInstance().SmallImages;
            LargeImageList = ImageManager.GetInstance().LargeImages;
        }

        /// <summary>
        /// Load tasks - this method gets all the tasks supplied (if any) and loads them into the 
        /// task summary list.
        /// </summary>
        /// <param name="tasks"> The tasks to be loaded</param>
        public void LoadTasks(System.Collections.Generic.IList<TaskDTO> tasks)
        {

            // Each load replaces the whole list. An empty list leaves the view empty.
            Items.Clear();
            foreach (TaskDTO task in tasks)
            {
                ListViewItem lvi = new ListViewItem(task.Name, ImageManager.ImageKeys.Task.ToString());
                lvi.SubItems.Add(task.Description);
                 ListViewItem.ListViewSubItem lvisub = new ListViewItem.ListViewSubItem();
                    // A ParentTimeboxId of zero marks a task with no timebox. Any other id is
                    // looked up and its Title read directly, so the model must know that timebox.
                    if(task.ParentTimeboxId==0)
                    {
                        lvisub.Text = "<unallocated>";
                    }
                    else
                    {
                        lvisub.Text = _tbModel.GetTimeboxFacade().GetTimebox(task.ParentTimeboxId).Title;
                    }

                lvi.SubItems.Add(lvisub);
                // The DTO kept in Tag is what the menu, drag and double-click handlers cast back
                // to TaskDTO.
                lvi.Tag = task;
                Items.Add(lvi);
            }
            // Widths are reapplied after every load: 200 for name, 200 for description and 50 for
            // timebox.
            Columns[0].Width = 200;
            Columns[1].Width = 200;
            Columns[2].Width = 50;

        }

        /// <summary>
        /// This is a reaction to opening the menu/context menu. Means that we know the buttons have
        /// been pressed and we can find out which item was right clicked to invoke the context menu
        /// </summary>
        /// <param name="sender"> ignored </param>
        /// <param name="e"> simple param </param>
        void cxmTasks_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ((TaskMenu) ContextMenuStrip).Timebox = _controller.Timebox;
            ((TaskMenu) ContextMenuStrip).Tasks.Clear();
            // Cursor.Position is in screen coordinates and GetItemAt needs client coordinates.
            // ClickedTask ends up null when the menu is opened over empty space.
            Point point = PointToClient(Cursor.Position);
			ListViewItem item = GetItemAt(point.X, point.Y);
			if (item != null)
			{
                TaskDTO task = (TaskDTO) item.Tag;
                ((TaskMenu)ContextMenuStrip).ClickedTask = task;
            }
            else
			{
                ((TaskMenu)ContextMenuStrip).ClickedTask = null;
			}

            // Tasks was cleared above, so it holds only the current selection, which can differ
            // from ClickedTask.
            foreach (ListViewItem listItem in SelectedItems)
            {
                ((TaskMenu)ContextMenuStrip).Tasks.Add((TaskDTO)listItem.Tag);
            }
        }

        /// <summary>
        /// This is a view summary drag-drop event triggered by an item being dropped on this 
        /// particular view.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">The eventargs that hold the data. </param>
        private void TaskSummaryView_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(TaskDTO)))
            {
                //save the source dragged task (no matter to which function it will be passed)
                bool taskAlreadyPresent = false;
                TaskDTO task = (TaskDTO)e.Data.GetData(typeof(TaskDTO));
                foreach (ListViewItem item in Items)
                {
                    // A task already in this list is ignored, so dropping a task back onto its own
                    // list does nothing.
                    if ((TaskDTO)item.Tag == task)
                    {
                        taskAlreadyPresent = true;
                        break;
                    }
                }
                if (taskAlreadyPresent == false)
                {
                    _controller.UpdateTask(task, null);
                    // Scrolling runs after UpdateTask, so it sees the list as the update left it.
                    ListViewScrollDelegate scrollHelper = new ListViewScrollDelegate();
                    scrollHelper.ScrollToShowItem(this, task);
                }

            }
        }

        /// <summary>
        /// This method deals with the case when a drag-drop item is hovered over this particular view-
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">The eventargs that holds the data.</param>
        private void TaskSummaryView_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(TaskDTO)))
            {
                // Only a TaskDTO payload is accepted. Anything else is refused.
                e.Effect = DragDropEffects.Move | DragDropEffects.Scroll;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// This event handler deals with double clicking on a task. Causes a task properties
        /// dialog to be displayed. A single click starts dragging the task.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Event Args that hold the clicked task.</param>
        private void TaskSummaryView_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.Clicks == 2)
            {
                Point point = PointToClient(Cursor.Position);
                ListViewItem item = GetItemAt(point.X, point.Y);
                if (item != null)
                {
                    TaskDTO task = (TaskDTO)item.Tag;

                    _controller.UpdateTaskUsingDialog(task.Id);
                }
            }

            // A single press starts a drag at once, with no drag-size threshold. DoDragDrop blocks
            // until the drop or cancel, and the first press of a double-click also arrives here
            // with Clicks == 1.
            if (e.Button == MouseButtons.Left && e.Clicks == 1)
            {
                Point point = PointToClient(Cursor.Position);
                ListViewItem item = GetItemAt(point.X, point.Y);
                if (item != null)
                {
                    DoDragDrop((TaskDTO)item.Tag, DragDropEffects.All);
                }

            }

        }
	}
}

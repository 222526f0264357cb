using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Alnonix.SftTreeNET;
using Unity.TimeboxerCore;
using Unity.TimeboxerCore.DTO;

namespace Unity.TimeboxerApp.GUI.CustomComponents
{
    /// <summary>
    /// The task tree of a leaf timebox's Summary tab. Each header cell's TagString names the task
    /// value its column shows (TimeboxTaskSummaryView sets them per status); custom attribute
    /// columns carry their attribute in TagObject. A resource dropped on a task is assigned to it,
    /// and Copy puts the selected tasks on the clipboard as the rows Paste reads.
    /// </summary>
    public class TaskListViewEx : SftTree
    {
        private TimeboxController _controller;
        private TimeboxerModel _model;
        private TimeboxerDisplayState _displayState;
        private bool _cellsEditable;
        private bool _resourceDropPoint;
        private bool _cascadeLoad;
        private CellClass _pressedCell;

        public TaskListViewEx()
        {
        }

        public TaskListViewEx(System.ComponentModel.IContainer container)
        {
            container.Add(this);
        }

        public bool CellsEditable
        {
            get { return _cellsEditable; }
            set { _cellsEditable = value; }
        }

        /// <summary>
        /// When true, resources can be dropped on the tasks.
        /// </summary>
        public bool ResourceDropPoint
        {
            get { return _resourceDropPoint; }
            set { _resourceDropPoint = value; }
        }

        /// <summary>
        /// When true, each task's sub-tasks are loaded below it.
        /// </summary>
        public bool CascadeLoad
        {
            get { return _cascadeLoad; }
            set { _cascadeLoad = value; }
        }

        public new void LoadComponentSettings()
        {
            ((System.Configuration.IPersistComponentSettings)this).LoadComponentSettings();
        }

        /// <summary>
        /// Starts a new column layout: one column, no items, and the shared task menu.
        /// </summary>
        public void Initialise(TimeboxController controller, TimeboxerModel model, TimeboxerDisplayState displayState)
        {
            _controller = controller;
            _model = model;
            _displayState = displayState;
            ItemCollection.Clear();
            Columns.Count = 1;
            Headers[0, 0].TagObject = null;
            ContextMenuStrip = controller.MdiForm.TaskMenu;
            ContextMenuStrip.Opening -= TaskMenu_Opening;
            ContextMenuStrip.Opening += TaskMenu_Opening;
            ItemClick -= TaskListViewEx_ItemClick;
            ItemClick += TaskListViewEx_ItemClick;
            MouseUp -= TaskListViewEx_MouseUp;
            MouseUp += TaskListViewEx_MouseUp;
            KeyDown -= TaskListViewEx_KeyDown;
            KeyDown += TaskListViewEx_KeyDown;
            EditAllowed -= TaskListViewEx_EditAllowed;
            EditAllowed += TaskListViewEx_EditAllowed;
            EditSetup -= TaskListViewEx_EditSetup;
            EditSetup += TaskListViewEx_EditSetup;
            EditEnded -= TaskListViewEx_EditEnded;
            EditEnded += TaskListViewEx_EditEnded;
            DragDetected -= TaskListViewEx_DragDetected;
            DragDetected += TaskListViewEx_DragDetected;
        }

        /// <summary>
        /// Adds a column for each custom task attribute after the status's columns, then sets the
        /// horizontal scrolling extent to the width of all the columns.
        /// </summary>
        public void SetupCustomColumns()
        {
            foreach (CustomTaskAttributeDTO cta in _model.GetTaskFacade().GetCustomTaskAttributes())
            {
                Columns.Add();
                Headers[0, Columns.Count - 1].Text = cta.Name;
                Headers[0, Columns.Count - 1].TagObject = cta;
            }
            RecalcHorizontalExtent();
        }

        /// <summary>
        /// Rebuilds the items from the timebox's tasks.
        /// </summary>
        public void ReloadView()
        {
            ItemCollection.Clear();
            LoadTasks(null, 0);
        }

        private void LoadTasks(ItemClass parent, int parentTaskId)
        {
            foreach (TaskDTO task in _model.GetTaskFacade().GetTasks(_controller.Timebox.Id, parentTaskId))
            {
                ItemClass item = parent == null ? ItemCollection.Add() : parent.Add();
                item.TagObject = task;
                FillCells(item, task);
                if (_cascadeLoad)
                    LoadTasks(item, task.Id);
            }
        }

        /// <summary>
        /// Re-reads every task shown and writes its cells again.
        /// </summary>
        public void RefreshView()
        {
            for (ItemClass item = FirstItem; item != null; item = item.Next)
            {
                TaskDTO task = _model.GetTaskFacade().GetTask(((TaskDTO)item.TagObject).Id);
                if (task != null)
                {
                    item.TagObject = task;
                    FillCells(item, task);
                }
            }
        }

        private void FillCells(ItemClass item, TaskDTO task)
        {
            for (int col = 0; col < Columns.Count; col++)
            {
                CustomTaskAttributeDTO cta = Headers[0, col].TagObject as CustomTaskAttributeDTO;
                item.Cells[col].Text = cta != null
                    ? Convert.ToString(_model.GetTaskFacade().GetCTAValue(task.Id, cta.Id).Value)
                    : GetTaskText(task, Headers[0, col].TagString);
            }
        }

        private string GetTaskText(TaskDTO task, string key)
        {
            switch (key)
            {
                case "Name": return task.Name;
                case "InitialEstimate": return task.InitialEstimate.ToString();
                case "CurrentEstimate": return task.CurrentEstimate.ToString();
                case "DurationWorkedSoFar": return task.DurationWorkedSoFar.ToString();
                case "DurationRemaining": return task.DurationRemaining.ToString();
                case "PeriodAllocated": return task.PeriodAllocated.ToString();
                case "MoSCoW": return task.MoSCoW.ToString().Substring(0, 1);
                case "DSDMStage": return task.DSDMStage == DsdmStage.NOT_DSDM ? "" : task.DSDMStage.ToString();
                case "Closed": return task.Closed ? "Yes" : "";
                case "ResourceCommitments": return GetResourceNames(task);
            }
            return "";
        }

        private string GetResourceNames(TaskDTO task)
        {
            List<string> names = new List<string>();
            foreach (ResourceCommitmentTaskAllocationDTO rcta in _model.GetResourceFacade().GetResourceCommitmentTaskAllocations(task))
                names.Add(rcta.ResourceName);
            return String.Join(",", names.ToArray());
        }

        private List<TaskDTO> SelectedTasks
        {
            get
            {
                List<TaskDTO> tasks = new List<TaskDTO>();
                foreach (object selected in SelectedObjects)
                {
                    ItemClass item = selected as ItemClass;
                    if (item != null && item.TagObject is TaskDTO)
                        tasks.Add((TaskDTO)item.TagObject);
                }
                return tasks;
            }
        }

        /// <summary>
        /// Copy for the task menu: one row per selected task, of name, estimate, MoSCoW letter and
        /// resource names, separated by tabs, as Paste (and a spreadsheet) reads them.
        /// </summary>
        public void TaskListView_Copying(object sender, EventArgs e)
        {
            Control source = _model == null ? null : _controller.MdiForm.TaskMenu.SourceControl;
            if (_model == null || (source != null && source != this) || SelectedObjects.Count == 0)
                return;
            StringBuilder text = new StringBuilder();
            foreach (TaskDTO task in SelectedTasks)
            {
                text.Append(task.Name).Append('\t').Append(task.InitialEstimate).Append('\t')
                    .Append(task.MoSCoW.ToString().Substring(0, 1)).Append('\t')
                    .Append(GetResourceNames(task)).Append("\r\n");
            }
            Clipboard.SetText(text.ToString());
        }

        private void TaskMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Menu.TaskMenu menu = (Menu.TaskMenu)sender;
            if (menu.SourceControl != this)
                return;
            menu.Timebox = _controller.Timebox;
            menu.ClickedTask = SelectedItem == null ? null : SelectedItem.TagObject as TaskDTO;
            menu.Tasks.Clear();
            foreach (TaskDTO task in SelectedTasks)
                menu.Tasks.Add(task);
        }

        /// <summary>
        /// A press on a cell of the task already selected is kept, so that the click (not a drag)
        /// edits the cell.
        /// </summary>
        private void TaskListViewEx_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (e.Area == ItemClickAreaEnum.CellSel && e.MouseEv.Button == MouseButtons.Left)
                _pressedCell = e.Item.Selected ? e.Cell : null;
        }

        private void TaskListViewEx_MouseUp(object sender, MouseEventArgs e)
        {
            if (_pressedCell != null && _pressedCell == CellFromPoint(e.Location, false))
                _pressedCell.Edit();
            _pressedCell = null;
        }

        /// <summary>
        /// F2 edits the selected task's name.
        /// </summary>
        private void TaskListViewEx_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2 && SelectedItem != null)
                e.Handled = SelectedItem.Cells[0].Edit();
        }

        /// <summary>
        /// A text box over the cell edits it: Return keeps the value, Escape drops it.
        /// </summary>
        private void TaskListViewEx_EditSetup(object sender, EditSetupEventArgs e)
        {
            TextBox box = new TextBox();
            box.Text = e.Cell.Text;
            box.Bounds = e.CellRect;
            box.KeyDown += delegate(object s, KeyEventArgs k)
            {
                if (k.KeyCode == Keys.Return || k.KeyCode == Keys.Escape)
                    EndEdit(k.KeyCode == Keys.Return);
            };
            Controls.Add(box);
            box.BringToFront();
            box.Focus();
            e.EditControl = box;
        }

        private void TaskListViewEx_EditAllowed(object sender, EditAllowedEventArgs e)
        {
            string key = Headers[0, e.Cell.ColumnIndex].TagString;
            e.Allowed = _cellsEditable && (key == "Name" || key == "InitialEstimate" || key == "MoSCoW");
        }

        /// <summary>
        /// Closes the edit's text box. An accepted value is stored once the tree has closed the edit:
        /// storing may show messages (the mentor's, the error handler's), and while an edit is open
        /// the tree's click filter takes clicks on them for clicks outside the edit.
        /// </summary>
        private void TaskListViewEx_EditEnded(object sender, EditEndedEventArgs e)
        {
            string text = e.EditControl.Text.Trim();
            e.EditControl.Dispose();
            if (!e.Validated)
                return;
            BeginInvoke((MethodInvoker)delegate
            {
                // Mono keeps the exception of a BeginInvoke for EndInvoke, so it is handed on here.
                try
                {
                    StoreEdit(e.Item, e.Cell, text);
                }
                catch (Exception ex)
                {
                    Application.OnThreadException(ex);
                }
            });
        }

        /// <summary>
        /// Writes an edited name, estimate or MoSCoW letter back to the task.
        /// </summary>
        private void StoreEdit(ItemClass item, CellClass cell, string text)
        {
            TaskDTO task = _model.GetTaskFacade().GetTask(((TaskDTO)item.TagObject).Id);
            switch (Headers[0, cell.ColumnIndex].TagString)
            {
                case "Name":
                    task.Name = text;
                    break;
                case "InitialEstimate":
                    task.InitialEstimate = double.Parse(text);
                    break;
                case "MoSCoW":
                    foreach (MoSCoW value in Enum.GetValues(typeof(MoSCoW)))
                        if (text.Length > 0 && value.ToString()[0] == Char.ToUpper(text[0]))
                            task.MoSCoW = value;
                    break;
            }
            _controller.UpdateTask(task, null);
        }

        private void TaskListViewEx_DragDetected(object sender, DragDetectedEventArgs e)
        {
            List<TaskDTO> tasks = SelectedTasks;
            if (tasks.Count > 0)
                DoDragDrop(tasks, DragDropEffects.All);
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);
            drgevent.Effect = _resourceDropPoint && DropTarget is ItemClass && drgevent.Data.GetDataPresent(typeof(ResourceDTO))
                ? DragDropEffects.Move : DragDropEffects.None;
        }

        /// <summary>
        /// A resource dropped on a task is committed to this timebox if need be and assigned to
        /// the task.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            ItemClass item = DropTarget as ItemClass;
            base.OnDragDrop(drgevent);
            if (!_resourceDropPoint || item == null || !drgevent.Data.GetDataPresent(typeof(ResourceDTO)))
                return;
            ResourceDTO resource = (ResourceDTO)drgevent.Data.GetData(typeof(ResourceDTO));
            int timeboxId = _controller.Timebox.Id;
            ResourceCommitmentDTO rc = _model.GetResourceFacade().GetResourceCommitment(timeboxId, resource.Id)
                ?? _model.GetResourceFacade().CreateNewResourceCommitment(resource.Id, timeboxId);
            _model.GetTaskFacade().AssignResourceCommitment(((TaskDTO)item.TagObject).Id, rc.Id);
        }
    }
}

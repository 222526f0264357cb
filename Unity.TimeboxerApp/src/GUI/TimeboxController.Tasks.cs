using System.Collections.Generic;
using System.Windows.Forms;
using UniError;
using Unity.TimeboxerApp.GUI.Dialog;
using Unity.TimeboxerCore.DTO;
using Unity.TimeboxerCore.Exceptions;

namespace Unity.TimeboxerApp.GUI
{
    /// <summary>
    /// The task members of the timebox controller: what the task menu, the task lists and the
    /// task dialog do to the tasks of this timebox.
    /// </summary>
    public partial class TimeboxController
    {
        internal MDIMain MdiForm
        {
            get { return _mdiForm; }
        }

        public TaskDTO CreateNewTask(int parentTaskId, TaskType type)
        {
            return Model.GetTaskFacade().CreateNewTask(_timeboxId, parentTaskId, type);
        }

        /// <summary>
        /// Creates the task through the task dialog; null when the dialog saved nothing.
        /// </summary>
        public TaskDTO CreateNewTaskUsingDialog(int parentTaskId, TaskType type)
        {
            using (SetTaskValuesDialog dialog = new SetTaskValuesDialog(Model, _timeboxId, parentTaskId, type))
            {
                dialog.ShowDialog(_mdiForm);
                return dialog.TaskId == -1 ? null : Model.GetTaskFacade().GetTask(dialog.TaskId);
            }
        }

        public void UpdateTaskUsingDialog(int taskId)
        {
            using (SetTaskValuesDialog dialog = new SetTaskValuesDialog(Model, taskId, _timeboxId))
            {
                dialog.ShowDialog(_mdiForm);
            }
        }

        /// <summary>
        /// Moves the task into this timebox and writes it with its resources (null: unchanged).
        /// </summary>
        public void UpdateTask(TaskDTO task, IList<ResourceDTO> resources)
        {
            task.ParentTimeboxId = _timeboxId;
            Model.GetTaskFacade().UpdateTask(task, resources);
        }

        public void UpdateTasks(IList<TaskDTO> tasks)
        {
            foreach (TaskDTO task in tasks)
                UpdateTask(task, null);
        }

        /// <summary>
        /// Takes the task out of its timebox; it stays in the project, unallocated.
        /// </summary>
        public void RemoveTask(TaskDTO task)
        {
            task.ParentTimeboxId = 0;
            Model.GetTaskFacade().UpdateTask(task, null);
        }

        public void DeleteTask(TaskDTO task)
        {
            Model.GetTaskFacade().DeleteTask(task.Id);
        }

        public void SplitTaskIntoIRC(TaskDTO task)
        {
            Model.GetTaskFacade().SplitTaskIntoIRC(task);
        }

        /// <summary>
        /// Imports tab-separated rows into this timebox; rows the importer refuses are shown with
        /// the catalogue's message and nothing is imported.
        /// </summary>
        public void ImportTasks(string tasks)
        {
            try
            {
                Model.GetDataTransferFacade().ImportTasksFromString(tasks, _timeboxId);
            }
            catch (TaskImportValidationException ex)
            {
                UniMessage msg = UniErrorHandler.GetInstance().Messages.GetMessage(ex.MsgID);
                UniErrorHandler.GetInstance().DisplayError(msg.MsgID,
                    string.Format(msg.Cause, ex.Args),
                    string.Format(msg.Tip, ex.Args),
                    string.Format(msg.ResultOfError, ex.Args),
                    ex);
            }
        }
    }
}

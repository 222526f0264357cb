using System.Windows.Forms;
using Unity.MVC;
using Unity.TimeboxerApp.GUI.CustomComponents;
using Unity.TimeboxerCore;

namespace Unity.TimeboxerApp.GUI
{
    /// <summary>
    /// The Tasks tab of a composite: the tasks of every timebox below it, with the task menu.
    /// A double-click amends a task, and a task dropped here is moved into the composite.
    /// </summary>
    public class AllTasksView : CompositeTabView
    {
        private TaskSummaryView lvwTasks;

        public AllTasksView(TimeboxerModel model, TimeboxController controller,
            TimeboxerDisplayState displayState, int timeboxId, MDIMain mdiMain)
        {
            lvwTasks = new TaskSummaryView();
            lvwTasks.Name = "lvwTasks";
            lvwTasks.FullRowSelect = true;
            lvwTasks.Initialise(model, controller, displayState, mdiMain);
            Host(lvwTasks, model, controller, displayState, timeboxId);
        }

        public override void UpdateView(ModelChangeType changeType)
        {
            lvwTasks.LoadTasks(GetTimeboxerModel().GetTaskFacade().CascadedGetTasks(TimeboxId));
        }
    }
}

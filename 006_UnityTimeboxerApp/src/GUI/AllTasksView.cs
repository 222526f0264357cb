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
    public class AllTasksView : CtrlViewBase, ILazilyUpdatingView
    {
        private TaskSummaryView lvwTasks;
        private LazyUpdateStrategy _updateStrategy;
        private int _timeboxId;

        public AllTasksView(TimeboxerModel model, TimeboxController controller,
            TimeboxerDisplayState displayState, int timeboxId, MDIMain mdiMain)
        {
            _timeboxId = timeboxId;
            lvwTasks = new TaskSummaryView();
            lvwTasks.Name = "lvwTasks";
            lvwTasks.Dock = DockStyle.Fill;
            lvwTasks.FullRowSelect = true;
            lvwTasks.Initialise(model, controller, displayState, mdiMain);
            Controls.Add(lvwTasks);
            Dock = DockStyle.Fill;

            SetModel(model);
            SetController(controller);
            model.RegisterListener(this);
            _updateStrategy = new LazyUpdateStrategy(this, displayState);
            UpdateView(ModelChangeType.FullRefresh);
        }

        public int TimeboxId
        {
            get { return _timeboxId; }
        }

        public override void ModelChanged(ModelChangeType changeType)
        {
            _updateStrategy.NotifiedOfChange(changeType);
        }

        public void UpdateView(ModelChangeType changeType)
        {
            lvwTasks.LoadTasks(GetTimeboxerModel().GetTaskFacade().CascadedGetTasks(_timeboxId));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _updateStrategy.Dispose();
            base.Dispose(disposing);
        }
    }
}

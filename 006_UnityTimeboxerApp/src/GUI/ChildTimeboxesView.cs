using System.Windows.Forms;
using Unity.MVC;
using Unity.TimeboxerApp.GUI.CustomComponents;
using Unity.TimeboxerCore;

namespace Unity.TimeboxerApp.GUI
{
    /// <summary>
    /// The Timeboxes tab of a composite: its child timeboxes, opened by a double-click and
    /// re-parented by drag and drop.
    /// </summary>
    public class ChildTimeboxesView : CtrlViewBase, ILazilyUpdatingView
    {
        private TimeboxListView lvwTimeboxes;
        private LazyUpdateStrategy _updateStrategy;
        private int _timeboxId;

        public ChildTimeboxesView(TimeboxerModel model, TimeboxHierarchyController controller, MDIMain mdiMain,
            TimeboxerDisplayState displayState, int timeboxId)
        {
            _timeboxId = timeboxId;
            lvwTimeboxes = new TimeboxListView();
            lvwTimeboxes.Name = "lvwTimeboxes";
            lvwTimeboxes.Dock = DockStyle.Fill;
            lvwTimeboxes.View = View.Details;
            lvwTimeboxes.FullRowSelect = true;
            lvwTimeboxes.Columns.Add("Title", 180);
            lvwTimeboxes.Columns.Add("Objective", 260);
            lvwTimeboxes.Columns.Add("Status", 80);
            lvwTimeboxes.Initialise(model, controller, displayState, timeboxId);
            Controls.Add(lvwTimeboxes);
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
            lvwTimeboxes.LoadTimeboxes(GetTimeboxerModel().GetTimeboxFacade().GetTimeboxes(_timeboxId));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _updateStrategy.Dispose();
            base.Dispose(disposing);
        }
    }
}

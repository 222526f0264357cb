using System.Windows.Forms;
using Unity.MVC;
using Unity.TimeboxerApp.GUI.CustomComponents;
using Unity.TimeboxerCore;

namespace Unity.TimeboxerApp.GUI
{
    /// <summary>
    /// The Resources tab of a composite: the resources committed anywhere below it. A press selects
    /// a resource's commitment, a double-click edits the resource, and a resource dropped here is
    /// committed to the composite.
    /// </summary>
    public class AllResourcesView : CtrlViewBase, ILazilyUpdatingView
    {
        private ResourcesSummaryView lvwResources;
        private LazyUpdateStrategy _updateStrategy;
        private int _timeboxId;

        public AllResourcesView(TimeboxerModel model, TimeboxResourceController controller,
            TimeboxerDisplayState displayState, int timeboxId, MDIMain mdiMain)
        {
            _timeboxId = timeboxId;
            lvwResources = new ResourcesSummaryView();
            lvwResources.Name = "lvwResources";
            lvwResources.Dock = DockStyle.Fill;
            lvwResources.Initialise(model, controller, displayState, mdiMain, timeboxId);
            Controls.Add(lvwResources);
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
            lvwResources.LoadResources(GetTimeboxerModel().GetResourceFacade().CascadedGetResources(_timeboxId));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _updateStrategy.Dispose();
            base.Dispose(disposing);
        }
    }
}

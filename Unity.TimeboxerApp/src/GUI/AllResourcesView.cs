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
    public class AllResourcesView : CompositeTabView
    {
        private ResourcesSummaryView lvwResources;

        public AllResourcesView(TimeboxerModel model, TimeboxResourceController controller,
            TimeboxerDisplayState displayState, int timeboxId, MDIMain mdiMain)
        {
            lvwResources = new ResourcesSummaryView();
            lvwResources.Name = "lvwResources";
            lvwResources.Initialise(model, controller, displayState, mdiMain, timeboxId);
            Host(lvwResources, model, controller, displayState, timeboxId);
        }

        public override void UpdateView(ModelChangeType changeType)
        {
            lvwResources.LoadResources(GetTimeboxerModel().GetResourceFacade().CascadedGetResources(TimeboxId));
        }
    }
}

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
    public class ChildTimeboxesView : CompositeTabView
    {
        private TimeboxListView lvwTimeboxes;

        public ChildTimeboxesView(TimeboxerModel model, TimeboxHierarchyController controller, MDIMain mdiMain,
            TimeboxerDisplayState displayState, int timeboxId)
        {
            lvwTimeboxes = new TimeboxListView();
            lvwTimeboxes.Name = "lvwTimeboxes";
            lvwTimeboxes.View = View.Details;
            lvwTimeboxes.FullRowSelect = true;
            // Columns are added before Host triggers the first load. Widths are in pixels.
            lvwTimeboxes.Columns.Add("Title", 180);
            lvwTimeboxes.Columns.Add("Objective", 260);
            lvwTimeboxes.Columns.Add("Status", 80);
            lvwTimeboxes.Initialise(model, controller, displayState, timeboxId);
            Host(lvwTimeboxes, model, controller, displayState, timeboxId);
        }

        public override void UpdateView(ModelChangeType changeType)
        {
            // Only direct children are loaded here, unlike the cascaded lookups of the tasks and
            // resources tabs.
            lvwTimeboxes.LoadTimeboxes(GetTimeboxerModel().GetTimeboxFacade().GetTimeboxes(TimeboxId));
        }
    }
}

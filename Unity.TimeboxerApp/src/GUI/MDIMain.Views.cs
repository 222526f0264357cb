using Unity.TimeboxerApp.GUI.Dashboard;

namespace Unity.TimeboxerApp.GUI
{
    // The timebox screens of MDIMain: the docked "Timeboxes" tree and dashboard, and a window per timebox.
    public partial class MDIMain
    {
        partial void ShowViews()
        {
            new TimeboxHierarchyController(this).ShowView();
            new TimeboxResourceController(this).ShowView();
            _layoutManager.AddView("Dashboard", new DashboardView(_model, _displayState));
        }

        partial void ShowTimebox(int timeboxId)
        {
            new TimeboxController(this, timeboxId).ShowView();
        }
    }
}

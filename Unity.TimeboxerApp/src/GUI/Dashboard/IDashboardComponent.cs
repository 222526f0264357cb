using System.Drawing;

namespace Unity.TimeboxerApp.GUI.Dashboard
{
    /// <summary>
    /// A dial of the dashboard: a value between a minimum and a maximum, drawn in a colour.
    /// </summary>
    public interface IDashboardComponent
    {
        int MinValue { set; }
        int MaxValue { set; }
        int CurrentValue { set; }
        Color Color { set; }
    }
}

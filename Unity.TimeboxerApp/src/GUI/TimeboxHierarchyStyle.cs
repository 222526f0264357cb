namespace Unity.TimeboxerApp.GUI
{
    /// <summary>
    /// How the timebox hierarchy is drawn: timeboxes only, or with their tasks and resources.
    /// </summary>
    public enum TimeboxHierarchyStyle
    {
        COMPACT,
        VERBOSE
    }
}

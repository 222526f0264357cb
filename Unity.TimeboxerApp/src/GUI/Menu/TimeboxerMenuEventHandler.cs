namespace Unity.TimeboxerApp.GUI.Menu
{
    /// <summary>
    /// Handler type of TimeboxMenu.Rename.
    /// </summary>
    public delegate void TimeboxerMenuEventHandler(object sender, TimeboxerMenuEventArgs e);

    public delegate void TaskMenuEventHandler(object sender, TaskMenuEventArgs e);
}

namespace Unity.TimeboxerApp.GUI
{
    /// <summary>
    /// Told by the display state each time one of its values changes.
    /// </summary>
    public interface IDisplayStateObserver
    {
        void UpdateDisplayState();
    }
}

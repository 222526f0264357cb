namespace Unity.TimeboxerApp.GUI
{
    /// <summary>
    /// What the screens share about what is shown and selected (see <see cref="TimeboxerDisplayState"/>).
    /// </summary>
    public interface IDisplayState
    {
    }
}

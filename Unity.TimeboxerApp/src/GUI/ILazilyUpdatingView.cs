namespace Unity.TimeboxerApp.GUI
{
    /// <summary>
    /// A view of one timebox that a <see cref="LazyUpdateStrategy"/> updates only while that
    /// timebox is displayed.
    /// </summary>
    public interface ILazilyUpdatingView
    {
        int TimeboxId { get; }
        void UpdateView(Unity.MVC.ModelChangeType changeType);
    }
}

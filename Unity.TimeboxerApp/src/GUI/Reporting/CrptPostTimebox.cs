namespace Unity.TimeboxerApp.GUI.Reporting
{
    /// <summary>
    /// The post-timebox report: the same fields as the status report, read once the timebox is
    /// closed, so they are its final figures.
    /// </summary>
    public class CrptPostTimebox : CrptTimeboxStatus
    {
    }
}

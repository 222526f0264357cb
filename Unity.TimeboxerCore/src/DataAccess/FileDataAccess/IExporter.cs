namespace Unity.TimeboxerCore.DataAccess.FileDataAccess
{
    /// <summary>
    /// An exporter of TimeBoxer data.
    /// </summary>
    internal interface IExporter
    {
    }
}

namespace Unity.TimeboxerCore.DataTransfer
{
	/// <summary>
	/// Summary description for Exporter.
	/// </summary>
    internal class Exporter
	{
        /// <summary>
        /// Holds no state or behaviour yet; only callers inside this assembly can create it.
        /// </summary>
        internal Exporter()
        {
        }
	}
}

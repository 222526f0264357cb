using Unity.TimeboxerCore.DomainEntities;
using Unity.TimeboxerCore.DataAccess.FileDataAccess;

namespace Unity.TimeboxerCore.DataAccess.FileDataAccess
{
    /// <summary>
    /// Exports TimeBoxer data to XML
    /// </summary>
  internal class FileExporter : IExporter
  {
    
    /// <summary>
    /// Exporter to XML with no members of its own.
    /// </summary>
    public FileExporter(){}
    
  } 
}

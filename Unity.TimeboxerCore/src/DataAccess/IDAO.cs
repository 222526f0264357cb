namespace Unity.TimeboxerCore.DataAccess
{
  /// <summary>
  /// Base interface for loading an entity by its integer identifier.
  /// </summary>
  internal partial interface IDAO
  {
    /// <summary>
    /// Search by ID
    /// </summary>
    T GetEntityById<T>(int id);
  }
}

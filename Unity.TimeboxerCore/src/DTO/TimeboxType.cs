/*
 * Tells composite timeboxes, which hold child timeboxes, apart from leaf ones.
 */
namespace Unity.TimeboxerCore.DTO
{
  public enum TimeboxType : int { COMPOSITE = 0, LEAF = 1 }
}

/*
 * Tells requirement entries, at 0, apart from ordinary tasks, at 1.
 */
namespace Unity.TimeboxerCore.DTO
{
  public enum TaskType : int { REQUIREMENT = 0, TASK = 1 }
}

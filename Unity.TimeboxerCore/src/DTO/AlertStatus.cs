/*
 * Three alert levels whose integer values rise with severity, from NORMAL at 0 to CRITICAL at 2.
 */
namespace Unity.TimeboxerCore.DTO
{
  public enum AlertStatus : int { NORMAL = 0, WARNING = 1, CRITICAL = 2 }
}

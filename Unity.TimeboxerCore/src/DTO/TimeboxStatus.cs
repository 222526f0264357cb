/*
 * Timebox lifecycle states, plus NONE at value 4.
 */
namespace Unity.TimeboxerCore.DTO
{
  public enum TimeboxStatus : int { SETUP = 0, LIVE = 1, CLOSED = 2, ABORTED = 3, NONE=4 }
}

/*
 * DSDM requirement stages, where NOT_DSDM marks a task that is outside any stage.
 */
namespace Unity.TimeboxerCore.DTO
{
  public enum DsdmStage : int { INVESTIGATE = 0, REFINE = 1, CONSOLIDATE = 2, NOT_DSDM = 3 }
}

/*
 * MoSCoW priorities, running from MUST at 0 to WONT at 3.
 */
namespace Unity.TimeboxerCore.DTO
{
  public enum MoSCoW : int { MUST = 0, SHOULD = 1, COULD = 2, WONT = 3 }
}

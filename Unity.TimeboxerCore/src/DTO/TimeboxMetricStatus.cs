namespace Unity.TimeboxerCore.DTO
{
  ///<summary>
  ///How good is the timebox? 
  ///Use this to provide warning / corrective action messages to the planner/owner
  ///GREEN: The planner is on the right track
  ///AMBER: There are problems, but not that bad
  ///RED:   The planner will be on death row if the status doesn't change
  ///</summary>
  public enum TimeboxMetricStatus : int { NORMAL = 0, WARNING = 1, CRITICAL = 2 }
}

/*
 * Takes away every live-change permission. It clears the task estimate flag and the timebox
 * objective, start date and end date flags.
 */
namespace Unity.TimeboxerCore.Profiles
{
	/// <summary>
	/// Summary description for PermissionLevelVeryLowAllocator.
	/// </summary>
    internal class PermissionLevelVeryLowAllocator : IPermissionAllocatorStrategy
	{
		#region IPermissionAllocatorStrategy Members

		public void AllocatePermissions(ITaskPermissions permissions)
		{
			permissions.CanChangeEstimateWhenLive   = false;
		}
        public void AllocatePermissions(ITimeboxPermissions permissions)
        {
            permissions.CanChangeObjectiveWhenLive = false;
            permissions.CanChangeStartDateWhenLive = false;
            permissions.CanChangeEndDateWhenLive = false;
        }
		#endregion
	}
}

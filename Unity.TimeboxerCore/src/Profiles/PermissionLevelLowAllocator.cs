/*
 * A permission strategy that forbids task estimate changes while live. It allows changing a
 * timebox objective while live, but not its start or end date.
 */
namespace Unity.TimeboxerCore.Profiles
{
	class PermissionLevelLowAllocator : IPermissionAllocatorStrategy
	{
		public void AllocatePermissions( ITaskPermissions permissions)
		{
			permissions.CanChangeEstimateWhenLive = false;
		}

		public void AllocatePermissions(ITimeboxPermissions permissions)
		{
			permissions.CanChangeObjectiveWhenLive = true;
			permissions.CanChangeStartDateWhenLive = false;
			permissions.CanChangeEndDateWhenLive = false;
		}
	}
}

/*
 * A permission strategy that allows task estimate changes while live. It allows objective changes
 * but not start or end date changes for a live timebox.
 */
namespace Unity.TimeboxerCore.Profiles
{
	class PermissionLevelMediumAllocator : IPermissionAllocatorStrategy
	{
		public void AllocatePermissions( ITaskPermissions permissions)
		{
			permissions.CanChangeEstimateWhenLive = true;
		}

		public void AllocatePermissions(ITimeboxPermissions permissions)
		{
			permissions.CanChangeObjectiveWhenLive = true;
			permissions.CanChangeStartDateWhenLive = false;
			permissions.CanChangeEndDateWhenLive = false;
		}
	}
}

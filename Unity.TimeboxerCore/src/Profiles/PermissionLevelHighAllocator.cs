/*
 * Grants the most freedom to change live items. It lets tasks change their estimate, and lets
 * timeboxes change their objective, start date and end date.
 */
namespace Unity.TimeboxerCore.Profiles
{
	/// <summary>
	/// Summary description for PermissionLevelHighAllocator.
	/// </summary>
    internal class PermissionLevelHighAllocator : IPermissionAllocatorStrategy
	{
		#region IPermissionAllocatorStrategy Members

		public void AllocatePermissions(ITaskPermissions permissions)
		{
			permissions.CanChangeEstimateWhenLive = true;
		}

        public void AllocatePermissions(ITimeboxPermissions permissions)
        {
            permissions.CanChangeObjectiveWhenLive = true;
            permissions.CanChangeStartDateWhenLive = true;
            permissions.CanChangeEndDateWhenLive = true;
        }
		#endregion
	}
}

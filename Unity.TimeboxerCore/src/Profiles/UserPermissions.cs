/*
 * Holds the four live-change permission flags as one serializable object. It implements both the
 * task and timebox permission interfaces, so one instance can be given to either allocator
 * overload. Every flag starts false until an allocator or caller sets it.
 */
using System;

namespace Unity.TimeboxerCore.Profiles
{
	/// <summary>
	/// Summary description for UserPermissions.
	/// </summary>
    [Serializable]
    public class UserPermissions : ITaskPermissions, ITimeboxPermissions
	{
		public UserPermissions()
		{
		}

        private bool _canChangeEstimateWhenLive = false;
        private bool _canChangeStartDateWhenLive = false;
        private bool _canChangeEndDateWhenLive = false;
        private bool _canChangeObjectiveWhenLive = false;

		#region IPermissions Members

		public bool CanChangeEstimateWhenLive
		{
			get
			{
				return _canChangeEstimateWhenLive;
			}
			set
			{
				_canChangeEstimateWhenLive = value;
			}
		}

		public bool CanChangeStartDateWhenLive
		{
			get
			{
				return _canChangeStartDateWhenLive;
			}
			set
			{
				_canChangeStartDateWhenLive = value;
			}
		}

		public bool CanChangeEndDateWhenLive
		{
			get
			{
				return _canChangeEndDateWhenLive;
			}
			set
			{
				_canChangeEndDateWhenLive = value;
			}
		}

        public bool CanChangeObjectiveWhenLive
        {
            get
            {
                return _canChangeObjectiveWhenLive;
            }
            set
            {
                _canChangeObjectiveWhenLive = value;
            }
        }

		#endregion
	}
}

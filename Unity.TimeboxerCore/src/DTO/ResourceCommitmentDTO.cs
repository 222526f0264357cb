/*
 * Holds one resource's commitment to one timebox as a set of plain values: availability, four
 * duration figures, three alert statuses, an actuals-update flag and the time task allocations
 * were last updated. Both field-taking constructors send the shared values through init, so init
 * is the one place they are assigned. Only TimeboxId, ResourceId and Availability can change
 * afterwards. ActualsNeedUpdating and AvailabilityStatus are set only by the internal constructor,
 * which also takes the entity id, while both public constructors pass id 0 to the base.
 */
using System;

namespace Unity.TimeboxerCore.DTO
{
    public class ResourceCommitmentDTO : AbstractDTO
    {
        #region Private members

        private double _availability;
        private double _durationWorked;
        private double _durationAllocated;
        private double _durationUnallocated;
        private double _durationRemaining;
        private int _timeboxId;
        private int _resourceId;
        private AlertStatus _allocationStatus;
        private AlertStatus _availabilityStatus;
        private AlertStatus _durationRemainingStatus;
        private bool _actualsNeedUpdating;
        private DateTime _taskAllocsLastUpdated;
        
       
        #endregion

        #region Constructors

        /// <summary>
        /// Passes id 0 to the base. The three assignments here match the field defaults, and every
        /// other field also keeps its default, such as DateTime.MinValue for TaskAllocsLastUpdated
        /// and false for ActualsNeedUpdating.
        /// </summary>
        public ResourceCommitmentDTO() : base(0)
        {
            _availability = 0.0;
            _timeboxId = 0;
            _resourceId = 0;
        }

        /// <summary>
        /// The two fields assigned below are not handled by init, so this is the only constructor
        /// that gives them values. The id goes to the base instead of being fixed at 0.
        /// </summary>
        internal ResourceCommitmentDTO(int id, double availability,
            double durationWorked, double durationAllocated, 
            double durationUnallocated, double durationRemaining, 
            DateTime taskAllocsLastUpdated,
            int timeboxId, int resourceId, 
            AlertStatus allocationStatus, bool actualsNeedUpdating, 
            AlertStatus availabilityStatus, AlertStatus durationRemainingStatus)
            : base(id)
        {
            _actualsNeedUpdating = actualsNeedUpdating;
            _availabilityStatus = availabilityStatus;
            init(availability, durationWorked, durationAllocated, 
                durationUnallocated, durationRemaining,
                taskAllocsLastUpdated,
                timeboxId, resourceId, allocationStatus, durationRemainingStatus);
        }

        /// <summary>
        /// Builds an object with id 0. ActualsNeedUpdating stays false and AvailabilityStatus stays
        /// at default(AlertStatus), because init does not set those two fields.
        /// </summary>
        public ResourceCommitmentDTO(double availability,
            double durationWorked, double durationAllocated, 
            double durationUnallocated, double durationRemaining, 
            DateTime taskAllocsLastUpdated,
            int timeboxId, int resourceId, 
            AlertStatus allocationStatus, AlertStatus durationRemainingStatus)
            : base(0)
        {
            init(availability, durationWorked, durationAllocated, 
                durationUnallocated, durationRemaining,
                taskAllocsLastUpdated,
                timeboxId, resourceId, allocationStatus, durationRemainingStatus);
        }

        /// <summary>
        /// Assigns the ten values shared by both field-taking constructors. A field added here
        /// reaches both of them, while a field added in only one constructor reaches just that
        /// path.
        /// </summary>
        private void init(double availability,
            double durationWorked, double durationAllocated, 
            double durationUnallocated, double durationRemaining,
            DateTime taskAllocsLastUpdated,
            int timeboxId, int resourceId, 
            AlertStatus allocationStatus, AlertStatus durationRemainingStatus)
        {
            _availability = availability;
            _timeboxId = timeboxId;
            _resourceId = resourceId;
            _allocationStatus = allocationStatus;
            _durationWorked = durationWorked;
            _durationAllocated = durationAllocated;
            _durationUnallocated = durationUnallocated;
            _durationRemaining = durationRemaining;
            _taskAllocsLastUpdated = taskAllocsLastUpdated;
            _durationRemainingStatus = durationRemainingStatus;
        }

        #endregion

        #region Public Properties
       
        /// <summary>
        /// TimeboxId, ResourceId and Availability are the only properties with setters, so only
        /// these three can change after construction.
        /// </summary>
        public int TimeboxId
        {
            get
            {
                return _timeboxId;
            }

            set
            {
                _timeboxId = value;
            }

        }

        public int ResourceId
        {
            get
            {
                return _resourceId;
            }

            set
            {
                _resourceId = value;
            }

        }

        public double Availability
        {
            get
            {
                return _availability;
            }

            set
            {
                _availability = value;
            }

        }

        /// <summary>
        /// This property and all that follow have no setter, so their values are fixed by the
        /// constructor that built the object.
        /// </summary>
        public double DurationWorked
        {
            get
            {
                return _durationWorked;
            }
        }

        public double DurationRemaining
        {
            get
            {
                return _durationRemaining;
            }
        }

        public DateTime TaskAllocsLastUpdated
        {
            get
            {
                return _taskAllocsLastUpdated;
            }
        }

        public double DurationAllocated
        {
            get
            {
                return _durationAllocated;
            }
        }

        public double DurationUnallocated
        {
            get
            {
                return _durationUnallocated;
            }
        }

        public bool ActualsNeedUpdating
        {
            get
            {
                return _actualsNeedUpdating;
            }
        }

        public AlertStatus AllocationStatus
        {
            get
            {
                return _allocationStatus;
            }
        }

        public AlertStatus AvailabilityStatus
        {
            get
            {
                return _availabilityStatus;
            }
        }

        public AlertStatus DurationRemainingStatus
        {
            get
            {
                return _durationRemainingStatus;
            }
        }
        #endregion


    }
}

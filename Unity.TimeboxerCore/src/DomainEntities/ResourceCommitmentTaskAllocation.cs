/*
 * One task's share of a resource commitment. It holds actual worked and remaining durations, which
 * change only through UpdateMetrics, and estimated durations, which the owning commitment fills
 * in. UpdateMetrics also stamps the commitment's last-updated date. That resets the elapsed-day
 * window the commitment uses for estimates and for the actuals-overdue check. Clone makes an
 * unsaved copy and links it into the same commitment and task.
 */
using System;
using Unity.TimeboxerCore.DTO;

namespace Unity.TimeboxerCore.DomainEntities
{
    public class ResourceCommitmentTaskAllocation : AbstractDomainEntity, ICloneable
    {
        #region Member Variables
        private double _actualDurationWorked;
        private double _actualDurationRemaining;
        private double _estimatedDurationWorked;
        private double _estimatedDurationRemaining;
        private Task _task;
        private ResourceCommitment _resourceCommitment;
        #endregion

        #region Construction
        /// <summary>
        /// Both timestamps are set to the current local time when the object is made.
        /// </summary>
        public ResourceCommitmentTaskAllocation()
        {
            this.CreatedWhen = DateTime.Now;
            this.UpdatedWhen = DateTime.Now;
        }
        public ResourceCommitmentTaskAllocation(Task task, ResourceCommitment resourceCommitment)
            : this()
        {
            _task = task;
            _resourceCommitment = resourceCommitment;
        }
        #endregion

        #region Public Properties
        public virtual double ActualDurationWorked
        {
            get { return _actualDurationWorked; }
        }

        public virtual double ActualDurationRemaining
        {
            get { return _actualDurationRemaining; }
        }

        public virtual double TotalActualDuration
        {
            get { return (ActualDurationRemaining + ActualDurationWorked); }
        }

        public virtual double EstimatedDurationWorked
        {
            get { return _estimatedDurationWorked; }
            set { _estimatedDurationWorked = value; }
        }

        public virtual double EstimatedDurationRemaining
        {
            get { return _estimatedDurationRemaining; }
            set { _estimatedDurationRemaining = value; }
        }

        public virtual Task Task
        {
            get { return _task; }
            set { _task = value; }
        }

        public virtual ResourceCommitment ResourceCommitment
        {
            get { return _resourceCommitment; }
            set { _resourceCommitment = value; }
        }
        #endregion

        #region Internal Properties
        /// <summary>
        /// Needs Task, ResourceCommitment and the commitment's Resource to be set, or reading them
        /// throws.
        /// </summary>
        internal override AbstractDTO DTO
        {
            get
            {
                return new ResourceCommitmentTaskAllocationDTO(
                    Id,
                    Task.Id,
                    ResourceCommitment.Id,
                    ActualDurationWorked,
                    ActualDurationRemaining,
                    EstimatedDurationWorked,
                    EstimatedDurationRemaining,
                    _resourceCommitment.Resource.FullName);
            }
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Sets the commitment's last-updated date to today, then stores the new actuals. Negative
        /// values become 0 and others are rounded to two places. For example, -0.5 becomes 0 and
        /// 1.236 becomes 1.24.
        /// </summary>
        internal virtual void UpdateMetrics(double newDurationWorked, double newDurationRemaining)
        {
            this.ResourceCommitment.TaskAllocationsLastUpdated = TBCoreDate.GetInstance().Today;
            _actualDurationWorked = (newDurationWorked < 0) ? 0 : Math.Round(newDurationWorked, 2);
            _actualDurationRemaining = (newDurationRemaining < 0) ? 0 : Math.Round(newDurationRemaining, 2);
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Id is set to zero only while MemberwiseClone runs, so the copy gets id 0 and the
        /// original keeps its id. The copy is shallow: it shares the same Task and
        /// ResourceCommitment and carries over the timestamps. It is then added to both of their
        /// collections.
        /// </summary>
        public virtual object Clone()
        {
            int id = Id;
            _id = 0;
            ResourceCommitmentTaskAllocation copy = (ResourceCommitmentTaskAllocation)this.MemberwiseClone();
            _id = id;

            this.ResourceCommitment.TaskAllocations.Add(copy);
            this.Task.ResourceCommitmentAllocations.Add(copy);

            return copy;
        }

        #endregion
    }
}

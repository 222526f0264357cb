/*
 * A resource's commitment to a timebox. It holds the resource's availability in days and the list
 * of task allocations. It sums the allocations' actual durations, gives alert statuses, and
 * estimates progress since the actuals were last updated. The DTO getter runs
 * EstimateTaskAllocMetrics first, then reads the totals, statuses and DoActualsNeedUpdating. As a
 * result, converting a commitment also rewrites the estimated fields on its allocations.
 * TBCoreDate's Today is the clock for every date check.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Unity.TimeboxerCore.DTO;
using Unity.TimeboxerCore.Properties;

namespace Unity.TimeboxerCore.DomainEntities
{
    public class ResourceCommitment : AbstractDomainEntity
    {
        #region Member Variables
        private double _availability;
        private Timebox _timebox;
        private Resource _resource;
        private DateTime _taskAllocationsLastUpdated;
        private ResourceCommitmentTaskAllocation _activeTaskAllocation;
        private IList _taskAllocations;
        /// <summary>
        /// -1 means the value has not yet been read from settings. It is static, so all commitments
        /// share it.
        /// </summary>
        private static double _allowedPeriodBetweenActuals = -1;
        #endregion

        #region Construction
        /// <summary>
        /// The last-updated date starts at today, so no days have passed yet.
        /// </summary>
        public ResourceCommitment()
        {
            _taskAllocations = new List<object>();
            _taskAllocationsLastUpdated = TBCoreDate.GetInstance().Today;
        }

        /// <summary>
        /// Availability starts at the timebox's total working days, or at zero when there is no
        /// timebox.
        /// </summary>
        public ResourceCommitment(Timebox timebox, Resource resource)
            : this()
        {
            _timebox = timebox;
            _resource = resource;
            if ( _timebox != null )
            {
                _availability = _timebox.TotalWorkingDayCount;
            }
            else
            {
                _availability = 0;
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Reads the setting on first use and keeps it. If the setting itself is -1, it is read
        /// again on every call.
        /// </summary>
        public static double AllowedPeriodBetweenActuals
        {
            get
            {
                if (_allowedPeriodBetweenActuals == -1)
                {
                    _allowedPeriodBetweenActuals = Settings.Default.AllowedPeriodBetweenActuals;
                }
                return ResourceCommitment._allowedPeriodBetweenActuals;
            }
        }

        public virtual double Availability
        {
            get { return _availability; }
            set { _availability = value; }
        }

        /// <summary>
        /// Sums actual worked plus actual remaining over allocations whose task is neither
        /// suspended nor derived. The result is rounded to two places. For example, allocations of
        /// 1.5+2 and 0.25+0.5 give 4.25.
        /// </summary>
        public virtual double DurationAllocated
        {
            get
            {
                double total = 0;
                foreach (ResourceCommitmentTaskAllocation rcta in TaskAllocations)
                {
                    if (!rcta.Task.Suspended && !rcta.Task.IsDerived)
                    {
                        total += rcta.ActualDurationWorked;
                        total += rcta.ActualDurationRemaining;
                    }
                }
                return Math.Round(total, 2);
            }
        }

        /// <summary>
        /// Same filter as DurationAllocated, but only the worked part is summed, and it is not
        /// rounded.
        /// </summary>
        public virtual double DurationWorked
        {
            get
            {
                double total = 0;
                foreach (ResourceCommitmentTaskAllocation rcta in TaskAllocations)
                {
                    if (!rcta.Task.Suspended && !rcta.Task.IsDerived)
                    {
                        total += rcta.ActualDurationWorked;
                    }
                }
                return total;
            }
        }

        /// <summary>
        /// Allocated minus worked. Only the allocated side is rounded, so the result can carry a
        /// small fraction.
        /// </summary>
        public virtual double DurationRemaining
        {
            get { return DurationAllocated - DurationWorked; }
        }

		/// <summary>
		/// Clamps the stored date between the timebox start and today. For example, with a start on
		/// the 10th, a stored date of the 5th reads as the 10th, and a date after today reads as
		/// today. The start check is skipped when there is no timebox.
		/// </summary>
		public virtual DateTime TaskAllocationsLastUpdated
		{
			get 
			{
				DateTime rsltDate = _taskAllocationsLastUpdated;

				if (Timebox != null && (rsltDate.CompareTo(Timebox.StartDate) < 0) )
				{
					rsltDate = Timebox.StartDate;
				}

				if (rsltDate > TBCoreDate.GetInstance().Today)
				{
					rsltDate = TBCoreDate.GetInstance().Today;
				}
			
				return rsltDate; 
			}
        	set { _taskAllocationsLastUpdated = value; }
		}

        public virtual Timebox Timebox
        {
            get { return _timebox; }
            set { _timebox = value; }
        }

        public virtual Resource Resource
        {
            get { return _resource; }
            set { _resource = value; }
        }

        public virtual ResourceCommitmentTaskAllocation ActiveTaskAllocation
        {
            get { return _activeTaskAllocation; }
            set { _activeTaskAllocation = value; }
        }

        public virtual IList TaskAllocations
        {
            get { return _taskAllocations; }
            set { _taskAllocations = value; }
        }
        #endregion

        #region Internal Properties
        /// <summary>
        /// Needs Timebox and Resource to be set. Spare capacity is passed as Availability minus
        /// DurationAllocated.
        /// </summary>
        internal override AbstractDTO DTO
        {
            get
            {
                EstimateTaskAllocMetrics();

                return new ResourceCommitmentDTO(
                    Id,
                    _availability,
                    this.DurationWorked,
                    this.DurationAllocated,
                    Availability - DurationAllocated,
                    this.DurationRemaining,
                    this.TaskAllocationsLastUpdated,
                    _timebox.Id,
                    _resource.Id,
                    AllocationStatus,
                    DoActualsNeedUpdating(),
                    AvailabilityStatus,
                    DurationRemainingStatus);
            }
        }

        /// <summary>
        /// Warns when more days are allocated than the resource has available.
        /// </summary>
        internal virtual AlertStatus AllocationStatus
        {
            get { return (this.DurationAllocated > Availability) ? AlertStatus.WARNING : AlertStatus.NORMAL; }
        }

        /// <summary>
        /// Days left including the current one are the total minus the days already passed. For
        /// example, with 10 working days on day 4, 7 days are left. Remaining 8 then warns, and
        /// remaining 7 or 0 is normal.
        /// </summary>
        internal virtual AlertStatus DurationRemainingStatus
        {
            get
            {
                int nonWeekEndWorkDaysAvailableForActuals = this.Timebox.TotalWorkingDayCount - (this.Timebox.CurrentWorkingDayNo - 1);

                if (DurationRemaining == 0)
                {
                    return AlertStatus.NORMAL;
                }
                else
                {
                    // Leftover checks ensure that there is enough time left to complete all the remaining tasks
                    return (DurationRemaining > nonWeekEndWorkDaysAvailableForActuals) ? AlertStatus.WARNING : AlertStatus.NORMAL;
                }
            }
        }

        /// <summary>
        /// Warns when availability exceeds the timebox's working-day count.
        /// </summary>
        internal virtual AlertStatus AvailabilityStatus
        {
            get { return (Availability > this.Timebox.TotalWorkingDayCount) ? AlertStatus.WARNING : AlertStatus.NORMAL; }
        }
        #endregion

        #region Internal Methods
        // Work days get allocated in the order the task allocations appear in the list.
        // Allocation to the active task allocation is the highest priority.

        internal virtual void EstimateTaskAllocMetrics()
        {
            double dayCount = 0;
            double timeToUse = 0;

            // Working days since the actuals were last updated are treated as work already done
            // and spent as a budget. For example, with 3 days passed, an active allocation with 1
            // day remaining gets worked+1 and remaining 0, leaving 2 days. The next allocation
            // with 5 remaining then gets worked+2 and remaining 3. Allocations after that keep
            // estimates equal to their actuals.
            dayCount = Timebox.CalcWorkingDayCount(TaskAllocationsLastUpdated, TBCoreDate.GetInstance().Today, false);

            // The active allocation is served first, but only if its task is not derived. Derived
            // allocations have their estimates left as they were, here and in the loop.
            if (ActiveTaskAllocation != null && !ActiveTaskAllocation.Task.IsDerived)
            {
                timeToUse = dayCount;
                
                if (timeToUse > ActiveTaskAllocation.ActualDurationRemaining)
                {
                    timeToUse = ActiveTaskAllocation.ActualDurationRemaining;
                }

                ActiveTaskAllocation.EstimatedDurationWorked = ActiveTaskAllocation.ActualDurationWorked + timeToUse;
                ActiveTaskAllocation.EstimatedDurationRemaining =
                    ActiveTaskAllocation.ActualDurationRemaining - timeToUse;
                dayCount = dayCount - timeToUse;
            }

            // Each non-active allocation's estimates are first reset to its actuals, so values
            // from an earlier run do not carry over. Suspended tasks still use up the day budget
            // here.
            foreach (ResourceCommitmentTaskAllocation rcta in TaskAllocations)
            {
                if (rcta != ActiveTaskAllocation && !rcta.Task.IsDerived)
                {
                    rcta.EstimatedDurationWorked = rcta.ActualDurationWorked;
                    rcta.EstimatedDurationRemaining = rcta.ActualDurationRemaining;

                    if (dayCount != 0)
                    {
                        timeToUse = dayCount;

                        // Each allocation takes no more than its own remaining actual duration, so
                        // estimated remaining never goes below zero.
                        if (timeToUse > rcta.ActualDurationRemaining)
                        {
                            timeToUse = rcta.ActualDurationRemaining;
                        }

                        rcta.EstimatedDurationWorked = rcta.ActualDurationWorked + timeToUse;
                        rcta.EstimatedDurationRemaining = rcta.ActualDurationRemaining - timeToUse;
                        dayCount = dayCount - timeToUse;
                    }
                }
            }
        }

        /// <summary>
        /// Gives one task per allocation, in list order. A task allocated twice appears twice.
        /// </summary>
        internal virtual IList<Task> GetTasks()
        {
            List<Task> tasks = new List<Task>();
            foreach (ResourceCommitmentTaskAllocation rcta in _taskAllocations)
            {
                tasks.Add(rcta.Task);
            }
            return tasks;
        }

        /// <summary>
        /// False unless the timebox is LIVE and at least one allocation's task is neither suspended
        /// nor derived and still has remaining time. After that, it is true when the whole days
        /// since the last update exceed the allowed period. For example, with an allowed period of
        /// 2, an update 3 days ago gives true.
        /// </summary>
        internal virtual bool DoActualsNeedUpdating()
        {
            if (Timebox.Status != TimeboxStatus.LIVE)
            {
                return false;
            }
            
            bool atLeastOneTaskActive = false;
            foreach (ResourceCommitmentTaskAllocation rcta in TaskAllocations)
            {
                if (!rcta.Task.Suspended && !rcta.Task.IsDerived && rcta.ActualDurationRemaining > 0)
                {
                    atLeastOneTaskActive = true;
                    break;
                }
            }
            if (!atLeastOneTaskActive)
            {
                return false;
            }
            
            DateTime today = TBCoreDate.GetInstance().Today;
            TimeSpan ts = today - TaskAllocationsLastUpdated;
            return (ts.Days > AllowedPeriodBetweenActuals);
        }
        #endregion
    }
}

/*
 * Models a timebox that holds tasks directly and computes its metrics from them. Load compares the
 * remaining work on active, non-derived tasks with the remaining resource availability.
 * Contingency is the share of that remaining work that is MUST all the way up its task chain
 * within this timebox. Each metric maps to NORMAL, WARNING or CRITICAL through configured cutoffs.
 * Closing the timebox is blocked while any task is still open.
 */
using System.Collections;
using Unity.TimeboxerCore.DTO;
using Unity.TimeboxerCore.Exceptions;

namespace Unity.TimeboxerCore.DomainEntities
{
	public class LeafTimebox : Timebox
	{
        public LeafTimebox(TimeboxDTO tbDTO, Timebox parent)
            : base(tbDTO, parent)
		{
			// The DTO constructors keep the DTO's status. The other two constructors start the
			// timebox in SETUP.
			this._childTasks = new System.Collections.Generic.List<object>();
		}

        public LeafTimebox(TimeboxDTO tbDTO)
            : base(tbDTO)
		{
			this._childTasks = new System.Collections.Generic.List<object>();
		}

        public LeafTimebox(Timebox parent)
            : base(parent)
        {
            this._childTasks = new System.Collections.Generic.List<object>();
            base.Status = TimeboxStatus.SETUP;
        }

		public LeafTimebox() : base()
		{
			this._childTasks = new System.Collections.Generic.List<object>();
			base.Status = TimeboxStatus.SETUP;
		}

		public override Unity.TimeboxerCore.DTO.TimeboxStatus Status
		{
			get
			{
				return base.Status;
			}
			set
			{
				// While _childTasks is still null, as it is before a constructor body here assigns
				// it, any status is accepted without the task check.
				if (this._childTasks != null)
				{
					if (value == TimeboxStatus.CLOSED)
					{
						foreach (Task myTask in this._childTasks)
						{
							// Closing requires every task to be either closed or suspended. A
							// single task that is neither one blocks the change with
							// TasksNotAllClosedException.
							if ((!myTask.Closed) && (!myTask.Suspended))
							{
								throw new TasksNotAllClosedException("");
							}
						}
					}
				}
				base.Status = value;
			}
		}

        internal override AbstractDTO DTO
        {
            get
            {
                // The DTO carries three man-day figures: allocated from commitments, total
                // estimate from tasks, and availability from commitments.
                LeafTimeboxDTO theDTO =
                    new LeafTimeboxDTO(this.Id, this.Title, this.Objective, this.StartDate, this.EndDate, ParentTimebox == null ? 0 : ParentTimebox.Id,
                    this.Notes, this.Status, this.GetAllocatedManDays(), this.GetTotalManDays(), this.GetAvailableManDays(), AlertStatus);
                return theDTO;
            }
        }

        public override double GetProgress()
        {
            double remDays = 0.0;
            double availableDays = 0.0;

            foreach (Task myTask in _childTasks)
            {
                // Suspended and derived tasks are left out of the remaining work.
                if ((!myTask.Suspended) && (!myTask.IsDerived))
                {
                    remDays += myTask.DurationRemaining;
                }
            }
            foreach (ResourceCommitment rc in base.ResourceCommitments)
            {
                // Remaining capacity is each commitment's availability minus the days already
                // worked on it.
                availableDays += rc.Availability - rc.DurationWorked;
            }

            // For example, 6 days remaining against availability 10 with 2 worked gives 6 / 8 ×
            // 100 = 75. Zero capacity gives 0 instead of a division.
            return (availableDays == 0.0) ? 0.0 : (remDays / availableDays) * 100.0;
        }

        public override double GetContingency()
        {
            double mustManDays = 0.0;
            double remManDays = 0.0;
            double contingency = 0.0;
            bool bIsMust;

            foreach (Task myTask in _childTasks)
            {
                if ((!myTask.Suspended) && (!myTask.IsDerived))
                {
                    bIsMust = myTask.MoSCoW == MoSCoW.MUST;
                    Task parent = myTask.ParentTask;
                    // A task counts as MUST only if it and each ancestor inside this same timebox
                    // are MUST. The walk stops at the first ancestor in another timebox. The
                    // object casts make this a reference comparison.
                    while (bIsMust && parent != null && (object)parent.ParentTimebox == (object)this)
                    {
                        bIsMust = parent.MoSCoW == MoSCoW.MUST;
                        parent = parent.ParentTask;
                    }
                    remManDays += myTask.DurationRemaining;
                    if (bIsMust)
                    {
                        mustManDays += myTask.DurationRemaining;
                    }
                }
            }

            // This works out to the MUST share of the remaining days. For example, 4 MUST days out
            // of 10 gives 1 − 0.6 = 0.4, which is returned as 40. No remaining work gives 0.
            contingency = 1.0 - ((remManDays == 0.0) ? 1.0 : 
                ((remManDays - mustManDays) / remManDays));

            return contingency * 100.0;
        }

        public override TimeboxMetricStatus GetProgressStatus()
        {
            double load = this.GetProgress();
            // A load exactly at the warning cutoff is still NORMAL. Above it, up to and including
            // the critical cutoff, is WARNING, and anything higher is CRITICAL.
            if (load <= TimeboxerConfiguration.TimeboxAlertCutoffs.LoadWarningCutoff)
            {
                return TimeboxMetricStatus.NORMAL;
            }
            else if ((load <= TimeboxerConfiguration.TimeboxAlertCutoffs.LoadCriticalCutoff) &&
                     (load > TimeboxerConfiguration.TimeboxAlertCutoffs.LoadWarningCutoff))
            {
                return TimeboxMetricStatus.WARNING;
            }
            return TimeboxMetricStatus.CRITICAL;
        }

        public override TimeboxMetricStatus GetContingencyStatus()
        {
            double cont = this.GetContingency();
            // Contingency below the warning cutoff is NORMAL. Above the warning cutoff, up to the
            // critical cutoff, is WARNING. Anything else is CRITICAL.
            if (cont < TimeboxerConfiguration.TimeboxAlertCutoffs.MustsWarningCutoff)
            {
                return TimeboxMetricStatus.NORMAL;
            }
            else if ((cont <= TimeboxerConfiguration.TimeboxAlertCutoffs.MustsCriticalCutoff) && 
                     (cont > TimeboxerConfiguration.TimeboxAlertCutoffs.MustsWarningCutoff))
            {
                return TimeboxMetricStatus.WARNING;
            }
            return TimeboxMetricStatus.CRITICAL;
        }

        public virtual double GetTotalManDays()
        {
            double totalManDays = 0.0;
            foreach (Task myTask in this._childTasks)
            {
                if ((!myTask.Suspended)&&(!myTask.IsDerived))
                {
                    // The total uses current estimates and skips the same suspended and derived
                    // tasks as the other metrics.
                    totalManDays = totalManDays + myTask.CurrentEstimate;
                }
            }
            return totalManDays;
        }

        public virtual double GetAllocatedManDays()
        {
            double totalManDays = 0.0;
            foreach (ResourceCommitment rc in ResourceCommitments)
            {
                totalManDays = totalManDays + rc.DurationAllocated;
            }
            return totalManDays;
        }

        public override double GetAvailableManDays()
        {
            double totalManDays = 0.0;
            foreach (ResourceCommitment rc in ResourceCommitments)
            {
                totalManDays = totalManDays + rc.Availability;
            }
            return totalManDays;
        }
	}
}

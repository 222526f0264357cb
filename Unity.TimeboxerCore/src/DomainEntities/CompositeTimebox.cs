/*
 * Models a timebox that contains other timeboxes. Its own start and end dates must enclose its
 * children's dates. It reports no progress or contingency figure of its own and rolls up its
 * children's metric statuses by taking the worst one. The cascaded getters start from the items
 * the base Timebox collects for this timebox, then append what each child returns, recursing
 * through nested composites and skipping duplicates. Its DTO carries the available man-days summed
 * from its own resource commitments.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Unity.TimeboxerCore.DTO;
using Unity.TimeboxerCore.Exceptions;

namespace Unity.TimeboxerCore.DomainEntities
{
	/// <summary>
	/// Summary description for CompositeTimebox.
	/// </summary>
	public class CompositeTimebox : Timebox
	{
        /// <summary>
        /// The getters cast each item to Timebox as they enumerate, so the list is expected to hold
        /// only child timeboxes.
        /// </summary>
        private IList _childTimeboxes;

        public CompositeTimebox(TimeboxDTO tbDTO, Timebox parent) : base(tbDTO, parent)
		{
            _childTimeboxes = new List<object>();
		}

        public CompositeTimebox(Timebox parent)
            : base(parent)
        {
            this._childTimeboxes = new List<object>();
            // New composites start in NONE status. The DTO constructors keep whatever status the
            // DTO supplies.
            base.Status = TimeboxStatus.NONE;
        }

        public CompositeTimebox(TimeboxDTO tbDTO)
            : base(tbDTO)
		{
            this._childTimeboxes = new List<object>();
		}

		public CompositeTimebox() : base()
		{
            this._childTimeboxes = new List<object>();
			base.Status = TimeboxStatus.NONE;
		}
		public override DateTime EndDate
		{
			get
			{
				return base.EndDate;
			}
			set
			{
                // An end date equal to a child's end date is accepted. For example, if a child
                // ends on the 20th, setting the 19th throws and setting the 20th succeeds.
                foreach (Timebox myTimebox in this.ChildTimeboxes)
                {
                    if (value.CompareTo(myTimebox.EndDate) < 0)
                    {
                        throw new DateSenseCheckException("End date must be later than the child timeboxes end dates.");
                    }
                }
                base.EndDate = value;
			}
		}

		public override DateTime StartDate
		{
			get
			{
				return base.StartDate;
			}
			set
			{
				// A start date equal to a child's start date is accepted. Only a date after some
				// child's start date throws.
				foreach (Timebox myTimebox in this.ChildTimeboxes)
                {
                    if (value.CompareTo(myTimebox.StartDate) > 0)
                    {
                        throw new DateSenseCheckException("Start date must be earlier than the child timeboxes start dates.");
                    }
                }
                base.StartDate = value;
			}
		}

        public virtual IList ChildTimeboxes
        {
            get { return _childTimeboxes; }
            set { _childTimeboxes = value; }
        }

        internal override AbstractDTO DTO
        {
            get
            {
                // The parent id is 0 when there is no parent timebox.
                CompositeTimeboxDTO theDTO =
                    new CompositeTimeboxDTO(this.Id, this.Title, this.Objective, this.StartDate, this.EndDate, ParentTimebox == null ? 0 : ParentTimebox.Id, this.Notes, this.Status,
                    this.GetAvailableManDays(), this.AlertStatus);
                return theDTO;
            }
        }

        public override double GetProgress()
        {
            // This returns a constant zero. Progress for a composite is expressed only through the
            // status rollup over its children.
            return 0.0;
        }

        public override double GetContingency()
        {
            return 0.0;
        }

        public override TimeboxMetricStatus GetProgressStatus()
        {
            // The worst status wins, and an empty child list gives NORMAL. For example, children
            // reporting WARNING, CRITICAL and NORMAL give CRITICAL.
            TimeboxMetricStatus totalProgressStatus = TimeboxMetricStatus.NORMAL;
            foreach (Timebox childTimebox in this.ChildTimeboxes)
            {
                switch (childTimebox.GetProgressStatus())
                {
                    case TimeboxMetricStatus.CRITICAL:
                        totalProgressStatus = TimeboxMetricStatus.CRITICAL;
                        break;
                    case TimeboxMetricStatus.WARNING:
                        // This guard stops a later WARNING child from downgrading a CRITICAL
                        // result that was already found.
                        if (totalProgressStatus != TimeboxMetricStatus.CRITICAL)
                        {
                            totalProgressStatus = TimeboxMetricStatus.WARNING;
                        }
                        break;
                    case TimeboxMetricStatus.NORMAL:
                        break;
                }
            }
            return totalProgressStatus;
        }
        public override TimeboxMetricStatus GetContingencyStatus()
        {
            // The rollup works the same way as GetProgressStatus, but it uses each child's
            // contingency status.
            TimeboxMetricStatus totalContStatus = TimeboxMetricStatus.NORMAL;
            foreach (Timebox childTimebox in this.ChildTimeboxes)
            {
                switch (childTimebox.GetContingencyStatus())
                {
                    case TimeboxMetricStatus.CRITICAL:
                        totalContStatus = TimeboxMetricStatus.CRITICAL;
                        break;
                    case TimeboxMetricStatus.WARNING:
                        if (totalContStatus != TimeboxMetricStatus.CRITICAL)
                        {
                            totalContStatus = TimeboxMetricStatus.WARNING;
                        }
                        break;
                    case TimeboxMetricStatus.NORMAL:
                        break;
                }
            }
            return totalContStatus;
        }

        public override double GetAvailableManDays()
        {
            double totalManDays = 0.0;
            // Only this timebox's own commitments are summed. Children's commitments are not
            // included.
            foreach (ResourceCommitment rc in ResourceCommitments)
            {
                totalManDays = totalManDays + rc.Availability;
            }
            return totalManDays;
        }

        public override IList<Task> CascadedGetChildTasks()
        {
            // This timebox's own tasks come first, then each child's cascaded tasks in child
            // order. Contains compares by Equals and scans the whole list, so the cost grows
            // quadratically with the number of tasks.
            LinkedList<Task> cumList = new LinkedList<Task>(base.CascadedGetChildTasks());

            foreach (Timebox childTimebox in ChildTimeboxes)
            {
                foreach (Task task in childTimebox.CascadedGetChildTasks())
                {
                    if (!cumList.Contains(task))
                    {
                        cumList.AddLast(task);
                    }
                }
            }

            return new List<Task>(cumList);
        }

        public override IList<Resource> CascadedGetResources()
        {
            // Resources are merged in the same order, with the same duplicate skipping, as the
            // cascaded tasks.
            LinkedList<Resource> cumList = new LinkedList<Resource>(base.CascadedGetResources());

            foreach (Timebox childTimebox in ChildTimeboxes)
            {
                foreach (Resource resource in childTimebox.CascadedGetResources())
                {
                    if (!cumList.Contains(resource))
                    {
                        cumList.AddLast(resource);
                    }
                }
            }

            return new List<Resource>(cumList);
        }

        public override IList<ResourceCommitment> CascadedGetResourceCommitments()
        {
            // Commitments are merged like tasks: this timebox's own commitments first, then new
            // ones from each child.
            LinkedList<ResourceCommitment> cumList = new LinkedList<ResourceCommitment>(base.CascadedGetResourceCommitments());

            foreach (Timebox childTimebox in ChildTimeboxes)
            {
                foreach (ResourceCommitment resource in childTimebox.CascadedGetResourceCommitments())
                {
                    if (!cumList.Contains(resource))
                    {
                        cumList.AddLast(resource);
                    }
                }
            }

            return new List<ResourceCommitment>(cumList);
        }
    }
}

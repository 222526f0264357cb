using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Iesi.Collections.Generic;
using Unity.TimeboxerCore.DataAccess;
using Unity.TimeboxerCore.DTO;
using Unity.TimeboxerCore.Exceptions;
using Unity.TimeboxerCore.Mentor;

namespace Unity.TimeboxerCore.DomainEntities
{
    /// <summary>
    /// Base for leaf and composite timeboxes; keeps dates, working week and non-working days
    /// consistent with one another.
    /// </summary>
    public abstract class Timebox : AbstractDomainEntity, INotable
    {
        #region Private Members
        /// <summary>
        /// Collection of tasks... type depends on implementation at exec time
        /// </summary>
        protected IList _childTasks;

        private DateTime _endDate;
        private string _statusChar;
        private string _objective;
        private String _title;
        private Timebox _parentTimebox;
        private DateTime _startDate;
        private WorkingWeek _workingWeek;
        private ISet<DateTime> _nonWorkingDays;
        private IList _resourceCommitments;
        private string _notes;
        private IList _attachments;
        #endregion

        #region Constructors
        //////////////////////////////////////////////////////////////////////////
        // Constructors
        //////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Constructor, expects a reference to a "parent" (composite) timebox
        /// </summary>
        /// <param name="parent">Parent timebox</param>
        public Timebox(TimeboxDTO tbDTO, Timebox parent) : this(tbDTO)
        {
            ParentTimebox = parent;
        }

        /// <summary>
        /// Parent timebox argument constructor.
        /// </summary>
        /// <param name="parent">Parent timebox</param>
        public Timebox(Timebox parent) : this()
        {
            if (parent != null)
            {
                // A new child starts with its parent's dates so that it sits inside the parent.
                _startDate = parent.StartDate;
                _endDate = parent.EndDate;
            }

            ParentTimebox = parent;

            IParameterDAO paramDao = DataAccessManager.GetInstance().CurrentSession.GetParameterDAO();
            // The ParentTimebox setter has already run, so it saw the default all-days week from
            // the no-arg constructor.
            WorkingWeek = (WorkingWeek)paramDao.GetParameter(ParameterType.DEFAULT_WORKING_WEEK).DTO;
        }

        /// <summary>
        /// General purpose constructor
        /// </summary>
        /// <param name="tbDTO"></param>
        public Timebox(TimeboxDTO tbDTO) : this()
        {
            Title = tbDTO.Title;
            Objective = tbDTO.Objective;
            // The fields are set directly because the setters would check against the default
            // dates and adjust non-working days.
            _startDate = tbDTO.StartDate;
            _endDate = tbDTO.EndDate;
        }

        ///<summary>
        /// No-arg constructor
        ///</summary>
        public Timebox()
        {
            // Set start date to the next Monday, unless today is Monday
            DateTime sd = TBCoreDate.GetInstance().Today;
            // When today is a Monday the loop does not run and today is kept.
            while (sd.DayOfWeek != DayOfWeek.Monday)
            {
                sd = sd.AddDays(1);
            }

            _startDate = sd;
            // Monday plus 11 days is the Friday of the next week, so a default timebox spans two
            // working weeks.
            sd = sd.AddDays(11);
            _endDate = sd;

            Title = "";
            Objective = "";
            Notes = "";
            _resourceCommitments = new List<object>();
            _childTasks = new List<object>();
            _attachments = new List<object>();
            _nonWorkingDays = new LinkedHashSet<DateTime>();
            // Every day is a working day by default, which leaves the empty non-working set
            // consistent.
            _workingWeek = new WorkingWeek("1111111");
        }
        #endregion

        #region Public Properties
        //////////////////////////////////////////////////////////////////////////
        // Public Properties
        //////////////////////////////////////////////////////////////////////////
        public virtual IList ChildTasks
        {
            get
            {
                return _childTasks;
            }

            set
            {
                _childTasks = value;
            }
        }
        public virtual DateTime EndDate
        {
            get
            {
                return _endDate;
            }

            set
            {
                // remove time of day
                DateTime no_ts = new DateTime(value.Year, value.Month, value.Day, 0, 0, 0);

                // Compared after the time of day is removed, so an end on the start day is
                // allowed.
                if (no_ts.CompareTo(StartDate) < 0)
                {
                    throw new DateSenseCheckException("End date earlier than start date");
                }

                // adjust non-working days to the new end date
                if (_endDate < no_ts)
                {
                    // When the end moves later, days in the added range that fall on non-working
                    // weekdays become non-working days.
                    ResolveNonWorkingDays(_endDate, no_ts, false);
                }
                else if (_endDate > no_ts)
                {
                    // When the end moves earlier, every non-working day after the new end is
                    // removed.
                    ResolveNonWorkingDays(no_ts.AddDays(1), new DateTime(9999, 12, 31, 0, 0, 0), true);
                }

                _endDate = no_ts;
            }
        }

        public virtual DateTime StartDate
        {
            get
            {
                return _startDate;
            }

            set
            {
                // remove time of day
                DateTime no_ts = new DateTime(value.Year, value.Month, value.Day, 0, 0, 0);
                // Compared against EndDate, so a change that moves both dates must set them in an
                // order that keeps start before end.
                if (no_ts.CompareTo(EndDate) > 0)
                {
                    throw new DateSenseCheckException("Start date later than end date");
                }

                // adjust non-working days to the new start date
                if (_startDate < no_ts)
                {
                    // When the start moves later, every non-working day before the new start is
                    // removed.
                    ResolveNonWorkingDays(new DateTime(1900, 1, 1, 0, 0, 0), no_ts.AddDays(-1), true);
                }
                else if (_startDate > no_ts)
                {
                    // When the start moves earlier, the added range gets the non-working weekdays;
                    // it is inclusive, and adding the old start again is skipped as a duplicate.
                    ResolveNonWorkingDays(no_ts, _startDate, false);
                }

                _startDate = no_ts;
            }
        }

        public virtual string Objective
        {
            get
            {
                return _objective;
            }

            set
            {
                _objective = value;
            }
        }

        public virtual string Title
        {
            get
            {
                return _title;
            }

            set
            {
                _title = value;
            }
        }

        public virtual IList ResourceCommitments
        {
            get
            {
                return _resourceCommitments;
            }

            set
            {
                _resourceCommitments = value;
            }
        }

        public virtual ISet<DateTime> NonWorkingDays
        {
            get
            {
                return _nonWorkingDays;
            }

            set
            {
                // trim non-working days outside the timebox dates
                ArrayList toRemove = new ArrayList();
                foreach (DateTime dt in value)
                {
                    // Dates outside the current range are removed from the incoming set itself, so
                    // the caller's set is changed too.
                    if (dt < StartDate || dt > EndDate) toRemove.Add(dt);
                }
                foreach (DateTime o in toRemove)
                {
                    value.Remove(o);
                }
                _nonWorkingDays = value;
            }
        }

        /// <summary>
        /// Gets or sets the working week.
        /// </summary>
        /// <value>The working week.</value>
        public virtual WorkingWeek WorkingWeek
        {
            get
            {
                return _workingWeek;
            }

            set
            {
                // resolve non-working days as appropriate
                if (_workingWeek.Monday != value.Monday)
                    ResolveNonWorkingDays(DayOfWeek.Monday, value.Monday);
                if (_workingWeek.Tuesday != value.Tuesday)
                    ResolveNonWorkingDays(DayOfWeek.Tuesday, value.Tuesday);
                if (_workingWeek.Wednesday != value.Wednesday)
                    ResolveNonWorkingDays(DayOfWeek.Wednesday, value.Wednesday);
                if (_workingWeek.Thursday != value.Thursday)
                    ResolveNonWorkingDays(DayOfWeek.Thursday, value.Thursday);
                if (_workingWeek.Friday != value.Friday)
                    ResolveNonWorkingDays(DayOfWeek.Friday, value.Friday);
                if (_workingWeek.Saturday != value.Saturday)
                    ResolveNonWorkingDays(DayOfWeek.Saturday, value.Saturday);
                if (_workingWeek.Sunday != value.Sunday)
                    ResolveNonWorkingDays(DayOfWeek.Sunday, value.Sunday);

                _workingWeek = value;
            }
        }

        public virtual string WorkingWeekMask
        {
            get { return _workingWeek.ToString(); }
            // Unlike the WorkingWeek setter, this setter leaves NonWorkingDays as they are.
            set { _workingWeek = new WorkingWeek(value); }
        }

        public virtual Timebox ParentTimebox
        {
            get
            {
                return _parentTimebox;
            }

            set
            {
                // Not if new is same as old
                if (value == _parentTimebox) return;

                // Check for timebox hierarchy closed loops before committing this move
                Timebox t = value;
                // Walks up from the new parent; meeting this timebox again would make a cycle.
                // Unsaved entities all have Id 0, so they are matched by reference only.
                while (t != null)
                {
                    if (t == this || (this.Id != 0 && t.Id == this.Id))
                    {
                        throw new TimeboxHierarchyClosedLoopException("");
                    }
                    t = t.ParentTimebox;
                }

                // Check that the new parent can in fact hold child timeboxes
                if (value != null && !typeof(CompositeTimebox).IsAssignableFrom(value.GetType()))
                {
                    throw new ParentTimeboxNotCompositeException("");
                }

                // capture change in mentor
                if (!MentorController.GetInstance().EntityPropChanged(GetType(), "ParentTimebox", _parentTimebox, value))
                    return;

                // The new parent is widened to cover this timebox, unless the mentor refuses this
                // step.
                if (value != null && value.StartDate.CompareTo(this.StartDate) > 0)
                {
                    if (!MentorController.GetInstance().EntityPropChanged(GetType(), "ParentTimebox_StartDate", _parentTimebox, value))
                        return;
                    // Any cancel after this point returns with the parent's dates already changed.
                    value.StartDate = this.StartDate;
                }

                if (value != null && value.EndDate.CompareTo(this.EndDate) < 0)
                {
                    if (!MentorController.GetInstance().EntityPropChanged(GetType(), "ParentTimebox_EndDate", _parentTimebox, value))
                        return;
                    value.EndDate = this.EndDate;
                }

                // Reassign any child tasks that are no longer parented by this new parent timebox
                for (int i = ChildTasks.Count - 1; i >= 0; i--)
                {
                    Task t2 = (Task)ChildTasks[i];
                    // Tasks whose parent task sits outside the new parent's subtree move to that
                    // parent task's timebox.
                    if (t2.ParentTask != null && !IsTimeboxChild(t2.ParentTask.ParentTimebox, value))
                    {
                        t2.ParentTimebox = t2.ParentTask.ParentTimebox;
                    }
                }

                if (_parentTimebox != null)
                {
                    ((CompositeTimebox)_parentTimebox).ChildTimeboxes.Remove(this);
                }

                if (value != null)
                {
                    ((CompositeTimebox)value).ChildTimeboxes.Add(this);
                }

                // These checks run after the parent has been widened, so they matter only for a
                // parent left unwidened.
                if (value != null && value.StartDate.CompareTo(this.StartDate) > 0)
                {
                    this.StartDate = value.StartDate;
                }

                if (value != null && value.EndDate.CompareTo(this.EndDate) < 0)
                {
                    this.EndDate = value.EndDate;
                }

                // The field is set last, so the cycle check and the list changes above still see
                // the old parent.
                this._parentTimebox = value;
            }
        }

        public virtual TimeboxMetricsDTO MetricsDTO
        {
            get
            {
                return new TimeboxMetricsDTO(Id, GetProgress(), GetContingency(), Status,
                    GetProgressStatus(), GetContingencyStatus(), TotalWorkingDayCount,
                    CurrentWorkingDayNo);
            }
        }

        public abstract double GetProgress();
        public abstract double GetContingency();
        public abstract TimeboxMetricStatus GetProgressStatus();
        public abstract TimeboxMetricStatus GetContingencyStatus();

        public virtual TimeboxStatus Status
        {
            get
            {
                TimeboxStatus r = TimeboxStatus.NONE;
                // An unset or unknown status code reads as NONE.
                switch (_statusChar)
                {
                    case "S": r = TimeboxStatus.SETUP; break;
                    case "L": r = TimeboxStatus.LIVE; break;
                    case "A": r = TimeboxStatus.ABORTED; break;
                    case "C": r = TimeboxStatus.CLOSED; break;
                }
                return r;
            }

            set
            {
                TimeboxStatus oldVal = this.Status;
                TimeboxStatus newVal = value;

                // A move from LIVE back to SETUP is the only change that resets work; the mentor
                // can veto it and leave the status as it was.
                if (oldVal == TimeboxStatus.LIVE && newVal == TimeboxStatus.SETUP)
                {
                    // capture change in mentor
                    if (!MentorController.GetInstance().EntityPropChanged(GetType(), "Status_Setup", oldVal, newVal))
                        return;

                    // restore initial workload on "demotion" to setup
                    foreach (Task task in this.ChildTasks)
                    {
                        foreach (ResourceCommitmentTaskAllocation rcta in task.ResourceCommitmentAllocations)
                        {
                            // Worked time is set to zero, keeping the remaining figure, before the
                            // initial estimate is spread out again.
                            rcta.UpdateMetrics(0.0, rcta.ActualDurationRemaining);
                        }
                        task.DistributeWorkAcrossRCs(task.InitialEstimate);
                    }

                    // reset the resource commitments' last task allocation update to the start date
                    foreach (ResourceCommitment commitment in this.ResourceCommitments)
                    {
                        commitment.TaskAllocationsLastUpdated = this.StartDate;
                    }
                }

                switch (newVal)
                {
                    case TimeboxStatus.SETUP: _statusChar = "S"; break;
                    case TimeboxStatus.LIVE: _statusChar = "L"; break;
                    case TimeboxStatus.ABORTED: _statusChar = "A"; break;
                    case TimeboxStatus.CLOSED: _statusChar = "C"; break;
                    // NONE and any unlisted value are stored as N.
                    default: _statusChar = "N"; break;
                }
            }
        }

        public virtual string StatusChar
        {
            get { return _statusChar; }
        }
        
        public virtual int TotalWorkingDayCount
        {
            get
            {
                return CalcWorkingDayCount(StartDate, EndDate, true);
            }
        }

        public virtual int CurrentWorkingDayNo
        {
            get
            {
                // Counts up to today inclusive; it can go past the total, or below zero, when
                // today is outside the timebox.
                return CalcWorkingDayCount(StartDate, TBCoreDate.GetInstance().Today, true);
            }
        }

        public virtual string Notes
        {
            get { return _notes; }
            set { _notes = value; }
        }

        public IList Attachments
        {
            get { return _attachments; }
            set { _attachments = value; }
        }
        #endregion

        #region Public Methods
        //////////////////////////////////////////////////////////////////////////
        // Abstract method implementations
        //////////////////////////////////////////////////////////////////////////
        public abstract double GetAvailableManDays();
        
        //////////////////////////////////////////////////////////////////////////
        // Concrete method implementations
        //////////////////////////////////////////////////////////////////////////
        public virtual void Abort()
        {
            this.Status = TimeboxStatus.ABORTED;
        }


        /// <summary>
        /// A controlled way to update the attachments of a timebox.  Should use this instead of 
        /// using the Attachments property directly.
        /// </summary>
        /// <param name="newAttachments">List of paths of new set of attachments</param>
        public virtual void UpdateAttachments(IList<string> newAttachments)
        {
            // existing attachments not in new list should be removed from collection
            // (will get removed from db when timebox is saved because collection is defined to 
            // have cascading deletes for all actions)
            for (int i = Attachments.Count - 1; i >= 0; i--)
            {
                // Matching uses the exact path text, so two spellings of one file count as
                // different attachments.
                if (!newAttachments.Contains(((TimeboxAttachment)Attachments[i]).Path))
                {
                    ((TimeboxAttachment)Attachments[i]).Parent = null;
                    // Clearing Parent and removing from the collection lets the cascade delete the
                    // row when the timebox is saved.
                    Attachments.Remove(Attachments[i]);
                }
            }

            // new attachments not in existing list should be added to collection
            bool found;
            
            // temp attachment object to hold each new Attachment
            TimeboxAttachment tempAttach;
            FileStream tempFile;

            // now iterate through user's file selections and add to list
            foreach (string att in newAttachments)
            {
                found = false;
                foreach (TimeboxAttachment tbAtt in Attachments)
                {
                    // attachment is already matching an existing one
                    if (tbAtt.Path == att)
                    {
                        found = true;
                        break;
                    }
                }

                // attachment put in new + path list should be added to collection
                if (!found)
                {

                    // add file to attachment list
                    tempAttach = new TimeboxAttachment();
                    tempAttach.Path = att;

                    // open file stream
                    using (tempFile = System.IO.File.OpenRead(att))
                    {
                        // check for size, 2gb allowable with variable-length field
                        if (tempFile.Length > Int32.MaxValue)
                        {
                            throw new Exception("TODO!!!!");
                        }

                        // copy stream into data array using read() method
                        tempAttach.Data = new byte[tempFile.Length];
                        // One Read call is expected to fill the whole buffer.
                        tempFile.Read(tempAttach.Data, 0, (int)tempFile.Length);
                    }

                    // add attachment to the LIVE list (not saved in DB until timebox is saved)
                    Attachments.Add(tempAttach);

                    // associate the parent
                    tempAttach.Parent = this;
                }
            }
        }

        /// <summary>
        /// Child tasks will need to be differentiated by type at some point, so getting them needs
        /// to be encapsulated in a method able to return typed tasks.  However, there are 
        /// algorithms that will need to traverse ALL child tasks regardless of type, for 
        /// restructuring operations etc... therefore the semantics of GetChildTasks() and this method
        /// will be slightly different.
        /// </summary>
        /// <returns><see cref="Task"/> Iterator</returns>
        public virtual IList<Task> CascadedGetChildTasks()
        {
            IList<Task> list = new List<Task>();

            foreach (Task t in this.ChildTasks)
            {
                list.Add(t);
            }

            return list;
        }

        public virtual IList<Resource> CascadedGetResources()
        {
            LinkedList<Resource> ll = new LinkedList<Resource>();
            foreach (ResourceCommitment rc in ResourceCommitments)
            {
                // LinkedList.Find uses Equals, so a resource shared by several commitments is
                // listed once, in first-seen order.
                if (ll.Find(rc.Resource) == null) ll.AddLast(rc.Resource);
            }
            return new List<Resource>(ll);
        }

        public virtual IList<Task> GetRootLevelChildTasks()
        {
            List<Task> retVal = new List<Task>();
            foreach (Task task in this.ChildTasks)
            {
                // A task is at root level here if it has no parent task or its parent task belongs
                // to another timebox.
                if (task.ParentTask == null || task.ParentTask.ParentTimebox != this)
                {
                    retVal.Add(task);
                }
            }
            return retVal;
        }

        public virtual IList<ResourceCommitment> CascadedGetResourceCommitments()
        {
            LinkedList<ResourceCommitment> ll = new LinkedList<ResourceCommitment>();
            foreach (ResourceCommitment rc in ResourceCommitments)
            {
                if (ll.Find(rc) == null) ll.AddLast(rc);
            }
            return new List<ResourceCommitment>(ll);
        }

        /// <summary>
        /// Only 'alert status' version of timebox is implemented presently, although I expect
        /// at least four getters: GetAllocationAlertStatus(),GetScheduleAlertStatus(),
        /// GetCostAlertStatus(),GetQualityAlertStatus().
        /// The getter simply iterates over all child tasks to check their unallocated time.
        /// </summary>
        /// <returns></returns>
        public virtual AlertStatus AlertStatus
        {
            get
            {
                // Severity only rises: once CRITICAL it stays there, and WARNING never replaces
                // CRITICAL.
                AlertStatus retVal = AlertStatus.NORMAL;

                // cascade thru the timebox to gather all the child tasks
                IList<Task> tasks = this.CascadedGetChildTasks();
                foreach (Task task in tasks)
                {
                    // don't gather statistics on suspended or derived tasks
                    if (task.Suspended == true || task.IsDerived == true) continue;

                    if (task.AllocationStatus == AlertStatus.WARNING
                        && retVal != AlertStatus.CRITICAL)
                    {
                        retVal = AlertStatus.WARNING;
                    }
                    if (task.AllocationStatus == AlertStatus.CRITICAL)
                    {
                        retVal = AlertStatus.CRITICAL;
                    }

                }

                // cascade thru resources to gather resource commitment validations
                IList<ResourceCommitment> rcomms = this.CascadedGetResourceCommitments();
                foreach (ResourceCommitment rcomm in rcomms)
                {
                    if (rcomm.AllocationStatus == AlertStatus.WARNING
                        && retVal != AlertStatus.CRITICAL)
                    {
                        retVal = AlertStatus.WARNING;
                    }
                    if (rcomm.AllocationStatus == AlertStatus.CRITICAL)
                    {
                        retVal = AlertStatus.CRITICAL;
                    }
                    if (rcomm.AvailabilityStatus == AlertStatus.WARNING
                        && retVal != AlertStatus.CRITICAL)
                    {
                        retVal = AlertStatus.WARNING;
                    }
                    if (rcomm.AvailabilityStatus == AlertStatus.CRITICAL)
                    {
                        retVal = AlertStatus.CRITICAL;
                    }
                    // Out-of-date actuals can raise the result to WARNING, never to CRITICAL.
                    if (rcomm.DoActualsNeedUpdating() && retVal != AlertStatus.CRITICAL)
                    {
                        retVal = AlertStatus.WARNING;
                    }
                }

                return retVal;
            }
        }
        #endregion

        #region Non-Public Methods

        private void ResolveNonWorkingDays(DayOfWeek dow, bool workingDay)
        {
            if (workingDay)
            {
                RemoveNonWorkingDay(dow, this.StartDate, this.EndDate);
            }
            else
            {
                AddNonWorkingDay(dow, this.StartDate, this.EndDate);
            }
        }

        private void ResolveNonWorkingDays(DayOfWeek dow, bool workingDay, DateTime startDate, DateTime endDate)
        {
            if (workingDay)
            {
                RemoveNonWorkingDay(dow, startDate, endDate);
            }
            else
            {
                AddNonWorkingDay(dow, startDate, endDate);
            }
        }

        /// <summary>
        /// removeAll true clears every weekday in the range; false adds each weekday the working
        /// week marks as non-working.
        /// </summary>
        private void ResolveNonWorkingDays(DateTime startDate, DateTime endDate, bool removeAll)
        {
            this.ResolveNonWorkingDays(DayOfWeek.Monday, removeAll || _workingWeek.Monday, startDate, endDate);
            this.ResolveNonWorkingDays(DayOfWeek.Tuesday, removeAll || _workingWeek.Tuesday, startDate, endDate);
            this.ResolveNonWorkingDays(DayOfWeek.Wednesday, removeAll || _workingWeek.Wednesday, startDate, endDate);
            this.ResolveNonWorkingDays(DayOfWeek.Thursday, removeAll || _workingWeek.Thursday, startDate, endDate);
            this.ResolveNonWorkingDays(DayOfWeek.Friday, removeAll || _workingWeek.Friday, startDate, endDate);
            this.ResolveNonWorkingDays(DayOfWeek.Saturday, removeAll || _workingWeek.Saturday, startDate, endDate);
            this.ResolveNonWorkingDays(DayOfWeek.Sunday, removeAll || _workingWeek.Sunday, startDate, endDate);
        }

        private void AddNonWorkingDay(DayOfWeek dow, DateTime startDate, DateTime endDate)
        {
            for (DateTime d = startDate; d <= endDate; d = d.AddDays(1.0))
            {
                if (d.DayOfWeek == dow && !this.NonWorkingDays.Contains(d))
                {
                    this.NonWorkingDays.Add(d);
                }
            }
        }

        private void RemoveNonWorkingDay(DayOfWeek dow, DateTime startDate, DateTime endDate)
        {
            // The outer loop repeats the same single pass Count times; after the first pass
            // nothing else matches.
            for (int i = this.NonWorkingDays.Count - 1; i >= 0; i--)
            {
                ArrayList al = new ArrayList();
                foreach (DateTime dt in this.NonWorkingDays)
                {
                    if ((dt.DayOfWeek == dow) && (dt >= startDate) && (dt <= endDate))
                    {
                        al.Add(dt);
                    }
                }
                foreach (DateTime o in al)
                {
                    NonWorkingDays.Remove(o);
                }
            }
        }

        /// <summary>
        /// Scan the ancestry upwards, see if the parent timebox is encountered
        /// If it is, then the child is indeed a child timebox
        /// </summary>
        /// <param name="child"></param>
        /// <returns></returns>
        public static bool IsTimeboxChild(Timebox parent, Timebox child)
        {
            Timebox temp = child;
            // A null parent counts as the root of every hierarchy, so any child qualifies.
            if (parent == null) return true;

            do
            {
                if (temp == parent) return true;
                if (temp != null)
                {
                    temp = temp.ParentTimebox;
                }
            } while (temp != null);

            return false;
        }

        /// <summary>
        /// Only days strictly between the two dates are subtracted; the end day is added only when
        /// inclusive and not a non-working day. Mon to Fri with Wed off gives 4 days, then 4
        /// inclusive.
        /// </summary>
        public virtual int CalcWorkingDayCount(DateTime startDate, DateTime endDate, bool inclusive)
        {
            bool daysUntilSunday = true;

            DateTime beginDate = new DateTime(startDate.Year, startDate.Month, startDate.Day, 0, 0, 0);
            DateTime stopDate = new DateTime(endDate.Year, endDate.Month, endDate.Day, 0, 0, 0);

            TimeSpan ts = stopDate - beginDate;

            foreach (DateTime day in this.NonWorkingDays)
            {
                // A non-working start day is not subtracted, so it still counts.
                if (day > beginDate && day < stopDate)
                {
                    ts = ts.Add(new TimeSpan(-1, 0, 0, 0));
                }
                if (day.CompareTo(stopDate) == 0)
                {
                    daysUntilSunday = false;
                }
            }

            if (daysUntilSunday)
            {
                if (inclusive)
                {
                    ts = ts.Add(new TimeSpan(1, 0, 0, 0));
                }
            }

            return ts.Days;
        }
        #endregion
    }
}

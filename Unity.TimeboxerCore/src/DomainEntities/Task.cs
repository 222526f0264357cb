using System;
using System.Collections;
using System.Collections.Generic;
using Unity.TimeboxerCore.DTO;
using Unity.TimeboxerCore.DataAccess;
using Unity.TimeboxerCore.Exceptions;
using Unity.TimeboxerCore.Mentor;

namespace Unity.TimeboxerCore.DomainEntities
{
    /// <summary>
    /// Task domain entity
    /// </summary>
  public class Task : AbstractDomainEntity, INotable, ICloneable 
  {    
    #region Fields

    private string _notes;
    private IList _attachments;
    private string _name;
    private string _description;
    private double _initialEstimate;
    private MoSCoW _moSCoW;
    private DsdmStage _dsdmStage;
    private IList _resourceCommitmentAllocations;
    private IList _childTasks;
    private Timebox _parentTimebox;
    private bool _suspended;
    private bool _closed;
    private TaskType _taskType;
    private Task _parentTask;
    private IList _customAttributeValues;

    #endregion

    #region Constructors

    /// <summary>
    /// Creates a new task with the specified parent and type.
    /// </summary>
    /// <param name="parent">The new task's parent timebox</param>
    /// <param name="type">The new task's type</param>
    public Task(Timebox parent, TaskType type)
      : this()
    {
      // A task cannot be created in a closed timebox; a null parent is allowed.
      if (parent != null && parent.Status == TimeboxStatus.CLOSED)
        throw new TaskAddedToClosedTimeboxException("");      
      ParentTimebox = parent;
      TaskType = type;
    }
    
    /// <summary>
    /// Creates a new task with the specified parent
    /// </summary>
    /// <param name="parent">The new task's parent task</param>
    public Task(Task parent)
      : this()
    {      
      ParentTask = parent;
    }

    /// <summary>
    /// Creates a new child task with the specified parent and type.
    /// </summary>
    /// <param name="parentTimebox">The new task's parent timebox</param>
    /// <param name="parentTask">The new task's parent task</param>
    /// <param name="type">The new task's type</param>
    public Task(Timebox parentTimebox, Task parentTask, TaskType type)
      : this()
    {
      if (parentTimebox != null && parentTimebox.Status == TimeboxStatus.CLOSED)
        throw new TaskAddedToClosedTimeboxException("");      
      ParentTimebox = parentTimebox;
      ParentTask = parentTask;
      TaskType = type;
    }

    public Task()
    {
      _name = "";
      _description = "";
      _notes = "";
      // Goes through the MoSCoW setter, so the mentor is consulted even during construction.
      MoSCoW = MoSCoW.MUST;
      CreatedWhen = DateTime.Now;
      UpdatedWhen = DateTime.Now;
      _resourceCommitmentAllocations = new List<object>();
      _customAttributeValues = new List<object>();
      _childTasks = new List<object>();
      _attachments = new List<object>();
      _closed = false;
      DsdmStage = DsdmStage.NOT_DSDM;
    }
    
    #endregion

    #region Accessors

    /// <summary>
    /// The description of the task
    /// </summary>
    public virtual string Description
    {
      get { return _description; }
      set { _description = value;}
    }
    /// <summary>
    /// The name of the task
    /// </summary>
    public virtual string Name
    {
      get { return _name; }
      set { _name = value;}
    }
    /// <summary>
    /// The initial durationremaining estimate of the task. If the task
    /// has child tasks the value is the sum of the child tasks' initial estimate.
    /// </summary>
    public virtual double InitialEstimate
    {
      get 
      {
        // A task with child tasks derives its estimate from them, and any stored value is ignored.
        if (IsDerived)
        {
          double sum = 0.0;
          foreach (Task ct in ChildTasks)
            sum += ct.InitialEstimate;
          return sum;
        }

        return _initialEstimate;
      }
      set 
      {
        // Work is spread across the assigned people only while the parent timebox is in SETUP and
        // the value really changes; in later states only the stored number changes.
        if (_initialEstimate != value &&
            ParentTimebox != null)
        {          
          if (ParentTimebox.Status == TimeboxStatus.SETUP)
            DistributeWorkAcrossRCs(value);
        }
        _initialEstimate = value;
      }
    }
    /// <summary>
    /// The duration worked so far for the task if it has no child tasks. If the task
    /// has child tasks the value is the sum of the children's values for 
    /// duration worked so far.
    /// </summary>
    public virtual double DurationWorkedSoFor
    {
      get 
      {
        if (IsDerived)
        {
          double sum = 0.0;
          
          foreach (Task ct in ChildTasks)
            sum += ct.DurationWorkedSoFor;
          
          return sum;
        }
        else
        {
          // A leaf task sums the actual work recorded on each of its allocations.
          double sum = 0.0;
          foreach (ResourceCommitmentTaskAllocation rcta in ResourceCommitmentAllocations)
            sum += rcta.ActualDurationWorked;

          return sum;
        }
      }
    }
    /// <summary>
    /// The percentage complete of the task if it has no child tasks. If the task
    /// has child tasks the value is the average of the children's
    /// values for percentage complete.
    /// </summary>
    public virtual double PctComplete
    {
      get 
      {
        if (IsDerived)
        {
          // Uses total worked over total estimate rather than the average of child percentages.
          // For example, children at 2 of 4 and 0 of 6 give 20%, not 25%.
          double sumActual = 0.0;
          double sumEstimates = 0.0;
          
          foreach (Task ct in ChildTasks)
          {
            sumActual += ct.DurationWorkedSoFor;
            sumEstimates += ct.CurrentEstimate;
          }
          
          // Zero estimate gives 0% instead of dividing by zero.
          if (sumEstimates == 0.0) return 0.0;
          
          return (sumActual / sumEstimates) * 100.0;
        }
        else
        {
          if (CurrentEstimate == 0.0) return 0.0;
          
          return (DurationWorkedSoFor / CurrentEstimate) * 100.0;
        }
      }
    }
    
    /// <summary>
    /// The MoSCoW value for the task
    /// </summary>
    public virtual MoSCoW MoSCoW
    {
      get { return _moSCoW; }
      set
      {
        // The mentor can veto the change; if it returns false, nothing is updated.
        if (MentorController.GetInstance().EntityPropChanged(GetType(), "MoSCoW", _moSCoW, value))
        {
          _moSCoW = value;
          _suspended = (value == MoSCoW.WONT);
          // A WONT task is suspended and loses every resource allocation. Each call to
          // UnassignResourceCommitment removes the allocation at index 0, which lets the loop end.
          if (MoSCoW == MoSCoW.WONT)
          {
            while (ResourceCommitmentAllocations.Count > 0)
              UnassignResourceCommitment(((ResourceCommitmentTaskAllocation)ResourceCommitmentAllocations[0]).ResourceCommitment);
          }
        }
      }
    }

    ///<summary>
    ///Manages the string representation of the MoSCoW code
    ///</summary>
    ///<exception cref="MoSCoWValueException"></exception>
    public virtual string MoSCoWChar
    {
        get
        {
            switch (_moSCoW)
            {
            	case MoSCoW.MUST: return "M";
            	case MoSCoW.SHOULD: return "S";
            	case MoSCoW.COULD: return "C";
            	case MoSCoW.WONT: return "W";
            	// Throws for any enum value outside the four known codes.
            	default: throw new MoSCoWValueException("Task " + Id + " has an unrecognised MoSCoW code");
            }
        }
        set
        {
            switch (value)
            {
                case "M": MoSCoW = MoSCoW.MUST; break;
                case "S": MoSCoW = MoSCoW.SHOULD; break;
                case "C": MoSCoW = MoSCoW.COULD; break;
                case "W": MoSCoW = MoSCoW.WONT; break;
            	default: throw new MoSCoWValueException("An unrecognised MoSCoW code was assigned to task " + Id);
            }
        }
    }

    ///<summary>
    ///DSDM requirement stage (if DSDM is active for the current project)
    ///</summary>
    public virtual DsdmStage DsdmStage
    {
        get { return _dsdmStage; }
        set { _dsdmStage = value; }
    }

    ///<summary>
    ///Manages the string representation of a DSDM requirement stage
    ///</summary>
    public virtual string DsdmStageChar
    {
        get 
        {
            switch (_dsdmStage)
            {
                case DsdmStage.INVESTIGATE: return "I";
                case DsdmStage.REFINE: return "R";
                case DsdmStage.CONSOLIDATE: return "C";
                default: return "";
            }
        }
        set 
        {
            switch (value)
            {
                case "I": _dsdmStage = DsdmStage.INVESTIGATE; break;
                case "R": _dsdmStage = DsdmStage.REFINE; break;
                case "C": _dsdmStage = DsdmStage.CONSOLIDATE; break;
                // Any unrecognised letter, including an empty string, maps to NOT_DSDM instead of
                // throwing.
                default: _dsdmStage = DsdmStage.NOT_DSDM; break;
            }
        }
    }

    ///<summary>
    ///The resource commitments for the task
    ///</summary>
    public virtual IList ResourceCommitmentAllocations
    {
      get { return _resourceCommitmentAllocations; }
      set { _resourceCommitmentAllocations = value; }
    }
    ///<summary>
    ///The task's child tasks
    ///</summary>
    public virtual IList ChildTasks
    {
      get { return _childTasks; }
      set { _childTasks = value; }
    }
   
    ///<summary>
    ///The task's associated custom attributes
    ///</summary>
    public virtual IList CustomAttributeValues
    {
        get { return _customAttributeValues; }
        set { _customAttributeValues = value; }
    }
    
    ///<summary>
    ///The task's parent timebox
    ///</summary>
    public virtual Timebox ParentTimebox
    {
      get { return _parentTimebox; }
      set
      {      
        if (_parentTimebox == value) return;

        //Check timebox hierarchy, will this change make this closed ?
        if (_parentTask != null && !Timebox.IsTimeboxChild(ParentTask.ParentTimebox, value))
          throw new TasksParentTimeboxInvalidException("", "Tasks parent task is in a different part of the timebox hierarchy");

        //Unallocate all
        if (_parentTimebox != null)
        {
          //Note from NHibernate doc: http://www.hibernate.org/hib_docs/nhibernate/html/example-parentchild.html
          //When a parent has a collection with cascade="all", NHibernate can automatically delete children 
          //when they are dereferenced from the collection. However, this only works when the collection has not been
          //changed since loading (i.e. when NHibernate is able to use dirty checking to work out what is to be deleted
          foreach (ResourceCommitmentTaskAllocation rcta in _resourceCommitmentAllocations)
          {
            // Allocations belong to one timebox, so moving the task drops every allocation from
            // both sides of the link.
            rcta.ResourceCommitment.TaskAllocations.Remove(rcta);
            //Set everything to null to help free up the memory
            rcta.Task = null;
            rcta.ResourceCommitment = null;
          }
          _resourceCommitmentAllocations.Clear();
        }
        
        if (_parentTimebox != null)
        {
          _parentTimebox.ChildTasks.Remove(this);
        }
        
        _parentTimebox = value;
        
        if (_parentTimebox != null)
        {
          _parentTimebox.ChildTasks.Add(this);
        }
        
        // Recurse down tree ?
        foreach (Task t in ChildTasks)
        {
          // Child tasks that would no longer sit under the new timebox are moved with it, and this
          // repeats down the tree.
          if(!Timebox.IsTimeboxChild(_parentTimebox, t.ParentTimebox))
          {
            t.ParentTimebox = _parentTimebox;
          }
        }
      }    
    }

    /// <summary>
    /// The task's notes
    /// </summary>
    public virtual string Notes
    {
      get { return _notes; }
      set { _notes = value;}
    }

    ///<summary>
    ///Any attachments
    ///</summary>
    public virtual IList Attachments
    {
      get { return _attachments; }
      set { _attachments = value;}
    }   

    /// <summary>
    /// True means the task will not be included in the calculations for timebox
    /// load. However, the task itself will still be allocated and will accrue data
    /// One use for this attribute, (with filtering of task whichcome off suspended) is to
    /// handle MoSCoW, "Won't haves that come off"
    /// </summary>
    public virtual bool Suspended
    {
        get { return _suspended; }
    }
    ///<summary>
    ///True if the task is concluded and no further work should be recorded
    ///This is set when the timebox concludes automatically when time runs out.
    ///</summary>
    public virtual bool Closed
    {
        get { return _closed; }
        set 
        {
            //closed -> not closed
            if (_closed != value &&
                !value &&
                ParentTimebox != null && 
                ParentTimebox.Status == TimeboxStatus.CLOSED) 
            {
                throw new TimeboxClosedException("");
            }
            
            //if it hasn't been changed already - allow the mentor to change things.
            if (_closed != value)
            {
                //We're abandoning the task...give all the remaining duration back to the team.
                if (value)
                {
                    bool durationRemaining = false;
                    foreach (ResourceCommitmentTaskAllocation rcta in ResourceCommitmentAllocations)
                    {
                        if (rcta.ActualDurationRemaining > 0)
                        {
                            durationRemaining = true;
                        }
                    }
                    
                    // The mentor is asked only when some allocation still has work left; returning
                    // false leaves the task open.
                    if (durationRemaining)
                        if (!MentorController.GetInstance().EntityPropChanged(GetType(), "Closed", _closed, value))
                        {
                            return;
                        }
                          
                    foreach (ResourceCommitmentTaskAllocation rcta in ResourceCommitmentAllocations)
                    {
                        // Keeps the work already done and sets the remaining work to zero for each
                        // allocation.
                        rcta.UpdateMetrics(rcta.ActualDurationWorked, 0.0);
                    }
                }
            }
            _closed = value;
        }
    }

    ///<summary>
    ///The task or requirement type
    ///</summary>
    public virtual TaskType TaskType
    {
        get { return _taskType; }
        set { _taskType = value; }
    }

    ///<summary>
    ///Manages the string representation of the task type
    ///</summary>
    public virtual string TaskTypeChar
    {
        get
        {
            switch (_taskType)
            {
                case TaskType.REQUIREMENT: return "R";
            	default: return "T";
            }
        }
        set
        {
            switch (value)
            {
                case "R": _taskType = TaskType.REQUIREMENT; break;
            	// Any string other than "R" means TASK.
            	default: _taskType = TaskType.TASK; break;
            }
        }
    }
    
    #region Self-referencing properties
    
    ///<summary>
    ///The task's parent task
    ///</summary>
    public virtual Task ParentTask
    {
      get { return _parentTask; }
      set
      {
        //Check there's not a closed loop
        Task ti = value;
        // Walks up from the new parent; finding this task means the new parent would be a
        // descendant. Unsaved tasks (Id zero) are matched by reference only.
        while (ti != null)
        {
          if (ti == this || (ti.Id != 0 && ti.Id == this.Id)) 
            throw new TaskHierarchyClosedLoopException("");
          ti = ti.ParentTask;
        }  
        
        //Deal with removal from current parent
        if (_parentTask != null)
        {
          _parentTask.ChildTasks.Remove(this);
        }
        
        //Set new parent task
        _parentTask = value;
        
        
        //Deal with new parent task
        if (_parentTask != null)
        {
          _parentTask.ChildTasks.Add(this);
        }
        
        //Set parent timebox - if task changed, and new task is not in parent's timebox, change ParentTimebox
        if (_parentTask != null &&
            !Timebox.IsTimeboxChild(_parentTask.ParentTimebox, ParentTimebox))
        {
          ParentTimebox = _parentTask.ParentTimebox;
        }
      }
    }
    
    #endregion


    #endregion

    #region Domain Logic

    internal virtual bool IsDerived
    {
      get { return ChildTasks.Count > 0; }
    }
    
    /// <summary>
    /// Task has actual duration of work.
    /// </summary>
    internal virtual double CurrentEstimate
    {
      get 
      {
        if (IsDerived)
        {
          double sum = 0.0;
          foreach (Task t in ChildTasks)
            sum += t.CurrentEstimate;
          return sum;
        }
        else
        {
          // Before allocations exist, or while the timebox is in SETUP, the estimate is the
          // initial one. Otherwise it is the total allocated duration.
          if (ResourceCommitmentAllocations.Count == 0 || 
              ParentTimebox.Status == TimeboxStatus.SETUP)
          {
            return InitialEstimate;
          }
          else
          {
            double sum = 0.0;
            foreach (ResourceCommitmentTaskAllocation rcta in ResourceCommitmentAllocations)
              sum += rcta.TotalActualDuration;
            
            return sum;
          }
        }
      }
    }
    
    internal virtual double DurationRemaining
    {
      get 
      {
        if (IsDerived)
        {
          double sum = 0;
          foreach (Task t in ChildTasks)
            sum += t.DurationRemaining;

          return sum;
        }
        else
        {
          double remaining = 0.0;
          if (ResourceCommitmentAllocations.Count == 0)
          {
            remaining = InitialEstimate;
          }
          else if (ParentTimebox.Status == TimeboxStatus.SETUP)
          {
            remaining = InitialEstimate;
            foreach (ResourceCommitmentTaskAllocation rcta in ResourceCommitmentAllocations)
              remaining -= rcta.ActualDurationWorked;
          }
          else
          {
            foreach (ResourceCommitmentTaskAllocation rcta in ResourceCommitmentAllocations)
              remaining += rcta.ActualDurationRemaining;
          }
          return remaining;
        }      
      }
    }

    internal virtual double DurationAllocated
    {
      get 
      {
        if (IsDerived)
        {
          double sum = 0;
          foreach (Task t in ChildTasks)
            sum += t.DurationAllocated;

          return sum;
        }
        else
        {
          double allocated = 0.0;
          foreach (ResourceCommitmentTaskAllocation rcta in ResourceCommitmentAllocations)
            allocated += rcta.TotalActualDuration;
          return allocated;
        }
      }
    }
    
    internal virtual AlertStatus AllocationStatus
    {
      get 
      {
        // A warning means less work is allocated than the current estimate.
        if (DurationAllocated < CurrentEstimate)
          return AlertStatus.WARNING;

        return AlertStatus.NORMAL;
      }
    }
    
    internal virtual AlertStatus DurationRemainingStatus
    {
      get 
      {
        if (DurationRemaining < 0.0)
          return AlertStatus.WARNING;

        return AlertStatus.NORMAL;
      }
    }
    
    #endregion

    #region Implementation

    internal override AbstractDTO DTO
    {
      get
      {
        return new TaskDTO(Id, Name, Description, InitialEstimate, CurrentEstimate, DurationRemaining, DurationRemainingStatus,
                           DurationWorkedSoFor, DurationAllocated, AllocationStatus, MoSCoW, PctComplete,
                           (ParentTimebox == null ? 0 : ParentTimebox.Id),
                           (ParentTask == null ? 0 : ParentTask.Id),
                           Notes, Suspended, DsdmStage, Closed, TaskType, IsDerived);
      }
    }

    internal virtual void AssignResourceCommitment(ResourceCommitment rc)
    {
      if (MoSCoW == MoSCoW.WONT)
        throw new ResourceAssignmentException("");

      // Read before the new allocation is added, so the distribution below uses the remaining work
      // from before the change.
      double durationRemaining = DurationRemaining;

      foreach (ResourceCommitmentTaskAllocation rcta in ResourceCommitmentAllocations)
      {
        // Assigning the same commitment twice does nothing.
        if (rcta.ResourceCommitment == rc)
          return;
      }

      IResourceDAO rDAO = DataAccessManager.GetInstance().CurrentSession.GetResourceDAO();
      rDAO.AllocateResourceCommitment(this, rc);
      DistributeWorkAcrossRCs(durationRemaining);
    }

    internal virtual void DistributeWorkAcrossRCs(double durationRemaining)
    {
      if (ResourceCommitmentAllocations.Count == 0) return;

      // Work is handed out round-robin in chunks of MinTaskDurationForEstimates. For example, with
      // 5 remaining, a chunk of 2 and 2 people, the shares are 3 and 2. Zero or negative remaining
      // work sets every share to 0.
      double[] iterate = new double[ResourceCommitmentAllocations.Count];

      double iterateRemDur = durationRemaining;
      while (iterateRemDur > 0.0)
      {
        for (int rc = 0; rc < iterate.Length; rc++)
        {
          if (iterateRemDur > Properties.Settings.Default.MinTaskDurationForEstimates)
          {
            iterate[rc] += Properties.Settings.Default.MinTaskDurationForEstimates;
            iterateRemDur -= Properties.Settings.Default.MinTaskDurationForEstimates;
          }
          else
          {
            iterate[rc] += iterateRemDur;
            iterateRemDur = 0.0;
            break;
          }
        }
      }

      for(int j = 0; j < iterate.Length; j++)
      {
        ResourceCommitmentTaskAllocation rcta = (ResourceCommitmentTaskAllocation)ResourceCommitmentAllocations[j];
        rcta.UpdateMetrics(rcta.ActualDurationWorked, iterate[j]);
      }
    }

    internal virtual void UnassignResourceCommitment(ResourceCommitment rc)
    {
      bool unassigned = false;
      IResourceDAO rDAO = DataAccessManager.GetInstance().CurrentSession.GetResourceDAO();
      // Walks backwards because the DAO may remove entries from this list while the loop runs.
      for (int tcar = ResourceCommitmentAllocations.Count - 1 ; tcar >=0 ; tcar-- )
      {
        ResourceCommitmentTaskAllocation rcta = (ResourceCommitmentTaskAllocation)ResourceCommitmentAllocations[tcar];
        if (rcta.ResourceCommitment == rc)
        {
          rDAO.DeleteResourceCommitmentTaskAllocation(rcta);
          unassigned = true;
        }
      }
      if (unassigned)
      {
        // The remaining work is spread again across the people still assigned.
        DistributeWorkAcrossRCs(DurationRemaining);
      }
    }

    /// <summary>
    /// Gets the resource commitments that are associated with
    /// the time commitment and its child time commitments.
    /// </summary>    
    internal virtual IList<ResourceCommitment> GetResourceCommitments()
    {
      if (IsDerived)
      {
        List<ResourceCommitment> childTaskRCs = new List<ResourceCommitment>();
        foreach (Task ct in ChildTasks)
        {
          foreach (ResourceCommitment crc in ct.GetResourceCommitments())
          {
            // The same commitment reached through several children is listed only once.
            if(!childTaskRCs.Contains(crc)) childTaskRCs.Add(crc);
          }
        }
        return childTaskRCs;
      }
      else
      {
        IList<ResourceCommitment> commitments = new List<ResourceCommitment>();

        foreach (ResourceCommitmentTaskAllocation rcta in ResourceCommitmentAllocations)
        {
          commitments.Add(rcta.ResourceCommitment);
        }
        return commitments;
      }
    }

    internal virtual void CommitResources(IList<Resource> rLst)
    {
      //Remove unassigned resources
      for (int i = _resourceCommitmentAllocations.Count - 1; i >=0 ; i--)
      {
        ResourceCommitmentTaskAllocation rcta =
            (ResourceCommitmentTaskAllocation)_resourceCommitmentAllocations[i];

        if (!rLst.Contains(rcta.ResourceCommitment.Resource))
        {
          UnassignResourceCommitment(rcta.ResourceCommitment);
        }
      }

      //Add any newly assigned resources
      foreach (Resource r in rLst)
      {
        bool exists = false;
        foreach (ResourceCommitmentTaskAllocation rcta in _resourceCommitmentAllocations)
          if (rcta.ResourceCommitment.Resource == r) exists = true;
        if (!exists)
        {
          AssignResourceCommitment(DataAccessManager.GetInstance().CurrentSession.GetResourceDAO().GetResourceCommitment(ParentTimebox, r));
        }
      }
    }


    public virtual object Clone()
    {
      int originalId = Id;
      // The Id is zeroed only while MemberwiseClone runs, so the copy gets Id 0 and this task
      // keeps its own.
      _id = 0;//Make this impossible to save

      Task t = (Task) MemberwiseClone();
      _id = originalId;
      // The copy joins its timebox's task list. The cast means the parent timebox must be a
      // LeafTimebox.
      if (t.ParentTimebox != null)
        ((LeafTimebox)t.ParentTimebox).ChildTasks.Add(t);

      // Without these, the copy would share the original's lists.
      t.ResourceCommitmentAllocations = new List<object>();
      t.ChildTasks = new List<object>(); t.CustomAttributeValues = new List<object>(); t.Attachments = new List<object>();

      foreach (ResourceCommitmentTaskAllocation rcta in new ArrayList(ResourceCommitmentAllocations))
      {
        ResourceCommitmentTaskAllocation rctaClone = (ResourceCommitmentTaskAllocation) rcta.Clone();
        ResourceCommitmentAllocations.Remove(rctaClone);
        rctaClone.Task = t;        
        t.ResourceCommitmentAllocations.Add(rctaClone);
      }

      return t;
    }

    #endregion

    #region Static Methods

    /// <summary>
    /// True when parent is child itself or one of its ancestors. With a null parent this is always
    /// true, because the walk ends at null.
    /// </summary>
    public static bool IsTaskChild(Task parent, Task child)
    {
      Task curTask = child;
      do
      {
        if (curTask == parent)
        {
          return true;
        }
        else if (curTask != null)
        {
          curTask = curTask.ParentTask;
        }
      } while (curTask != null);

      //D'oh, not a child at all, it's a brother !
      return false;
    }

    #endregion
  }
}

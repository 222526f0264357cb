/*
 * Carries one task's data: text fields, estimates and durations, two alert statuses, MoSCoW
 * priority, DSDM stage, parent timebox and task ids, and state flags. CurrentEstimate,
 * DurationWorkedSoFar, PctComplete, PeriodAllocated, AllocationStatus, DurationRemainingStatus,
 * Suspended and IsDerived have no setters. Those values can therefore be given only through a
 * constructor. The public full constructor forwards to the internal one with id 0, and only code
 * inside the assembly can supply a stored id. Clone gives a shallow copy for editing without
 * touching the original.
 */
using System;

namespace Unity.TimeboxerCore.DTO
{
    public class TaskDTO : AbstractDTO, ICloneable
    {
        private string _name;
        private string _description;
        private double _initialEstimate;
        private double _currentEstimate;
        private double _durationRemaining;
        private double _durationWorkedSoFar;
        private AlertStatus _allocationStatus;
        private AlertStatus _durationRemainingStatus;
        private double _durationAllocated;
        private MoSCoW _moSCoW;
        private DsdmStage _dsdmStage;
        private double _pctComplete;
        /// <summary>
        /// Set to 0 by the parameterless constructor, otherwise taken as passed with no check that
        /// a timebox with this id exists.
        /// </summary>
        private int _parentTimeboxId;
        private int _parentTaskId;
        
        private string _notes;
        
        private bool _suspended;
        private bool _closed;
        private TaskType _taskType;
        private bool _isDerived;

        /// <summary>
        /// Assigns id 0, empty strings, MUST priority, NOT_DSDM stage and the TASK type.
        /// _parentTaskId, _closed, _durationAllocated and both AlertStatus fields are never
        /// assigned here, so they keep their type defaults: 0, false and each enum's zero value.
        /// </summary>
        public TaskDTO()
            : base(0)
        {
            this._name = "";
            this._description = "";
            this._initialEstimate = 0;
            this._durationRemaining = 0;
            this._currentEstimate = 0;
            this._durationWorkedSoFar = 0;
            this._moSCoW = MoSCoW.MUST;
            this._dsdmStage = DsdmStage.NOT_DSDM;
            this._pctComplete = 0;
            this._parentTimeboxId = 0;
            this._notes = "";
            _suspended = false;
            _taskType = TaskType.TASK;
            _isDerived = false;
        }
        /// <summary>
        /// The parameters are in a different order from the property list. durationSoFar ends up in
        /// DurationWorkedSoFar and durationAllocated in PeriodAllocated, so keep that order when
        /// calling by position.
        /// </summary>
        public TaskDTO(string name, string description,
                double initialEstimate, double currentEstimate,
                double durationRemaining, AlertStatus durationRemainingStatus,
                double durationSoFar, double durationAllocated, AlertStatus allocationStatus,
                MoSCoW moSCoW, double pctComplete,
                int parentTimeboxId, int parentTaskId, string notes, bool suspended, 
                DsdmStage dsdmStage,
                bool closed, TaskType taskType, bool isDerived)
            : this(0, name, description, initialEstimate, currentEstimate, durationRemaining,
                durationRemainingStatus,
                durationSoFar, durationAllocated, allocationStatus, moSCoW, pctComplete, parentTimeboxId, parentTaskId, notes, suspended, 
                dsdmStage, closed, taskType, isDerived)
        { }
        // can only be created within the package
        internal TaskDTO(int id, string name, string description,
                double initialEstimate, double currentEstimate,
                double durationRemaining, AlertStatus durationRemainingStatus,
                double durationToDate, double periodAllocated, AlertStatus allocationStatus,
                MoSCoW moSCoW, double pctComplete,
                int parentTimeboxId, int parentTaskId, string notes, bool suspended, DsdmStage dsdmStage, bool closed,
                 TaskType taskType, bool isDerived)
            : base(id)
        {
            // Each field is copied directly with no range or null checks. A null name or notes
            // therefore stays null, unlike the empty strings the parameterless constructor sets.
            this._name = name;
            this._description = description;
            this._initialEstimate = initialEstimate;
            this._currentEstimate = currentEstimate;
            this._durationRemaining = durationRemaining;
            // The parameter named durationToDate is kept as the worked-so-far figure.
            this._durationWorkedSoFar = durationToDate;
            this._moSCoW = moSCoW;
            this._pctComplete = pctComplete;
            this._parentTimeboxId = parentTimeboxId;
            this._parentTaskId = parentTaskId;
            this._notes = notes;
            // Suspended has no setter, so this line and the parameterless constructor's false are
            // the only ways it gets a value.
            _suspended = suspended;
            this._dsdmStage = dsdmStage;
            this._closed = closed;
            // The parameter named periodAllocated is kept in _durationAllocated and read back
            // through PeriodAllocated.
            this._durationAllocated = periodAllocated;
            this._allocationStatus = allocationStatus;
            this._durationRemainingStatus = durationRemainingStatus;
            this._taskType = taskType;
            this._isDerived = isDerived;

        }
        public string Notes
        {
            get
            {
                return _notes;
            }
            set
            {
                _notes = value;
            }
        }
        
        public string Name {
            get {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
        public string Description {
            get {
                return _description;
            }
            set
            {
                _description = value;
            }
        }
        public double InitialEstimate {
            get {
                return _initialEstimate;
            }
            set
            {
                _initialEstimate = value;
            }
        }
        /// <summary>
        /// Read-only, so changing the current estimate means building a new TaskDTO through a
        /// constructor.
        /// </summary>
        public double CurrentEstimate
        {
            get
            {
                return _currentEstimate;
            }
        }
        public double DurationRemaining {
            get
            {
                return _durationRemaining;
            }
            set
            {
                _durationRemaining = value;
            }
        }
        public double DurationWorkedSoFar
        {
            get
            {
                return _durationWorkedSoFar;
            }
        }
        /// <summary>
        /// Returned as passed in, with no clamping and no check against whether the figure is a
        /// fraction or a percentage.
        /// </summary>
        public double PctComplete {
            get
            {
                return _pctComplete;
            }
        }
        /// <summary>
        /// Returns _durationAllocated, so this name and the constructor's durationAllocated
        /// parameter refer to the same value.
        /// </summary>
        public double PeriodAllocated
        {
            get
            {
                return _durationAllocated;
            }
        }
        public AlertStatus AllocationStatus
        {
            get
            {
                return _allocationStatus;
            }
        }

        public AlertStatus DurationRemainingStatus
        {
            get
            {
                return _durationRemainingStatus;
            }
        }
        public MoSCoW MoSCoW
        {
            get
            {
                return _moSCoW;
            }
            set
            {
                _moSCoW = value;
            }
        }

        public DsdmStage DSDMStage
        {
            get
            {
                return _dsdmStage;
            }
            set
            {
                _dsdmStage = value;
            }
        }
        public int ParentTimeboxId {
            get {
                return _parentTimeboxId;
            }
            set
            {
                _parentTimeboxId = value;
            }
        }
        public int ParentTaskId
        {
            get
            {
                return _parentTaskId;
            }
            set
            {
                _parentTaskId = value;
            }
        }
        public bool Suspended
        {
            get
            {
                return _suspended;
            }
        }

        public bool Closed
        {
            get
            {
                return _closed;
            }
            set
            {
                _closed = value;
            }
        }

        public TaskType TaskType
        {
            get
            {
                return _taskType;
            }
            set
            {
                _taskType = value;
            }
        }

        public bool IsDerived
        {
            get
            {
                return _isDerived;
            }
        }

        /// <summary>
        /// MemberwiseClone copies every field, the base class's id included, so the copy refers to
        /// the same task. Its strings are shared references, which is harmless because strings are
        /// immutable.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

    }
}

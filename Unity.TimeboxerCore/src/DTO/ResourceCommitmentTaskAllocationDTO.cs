/*
 * Carries one task's share of a resource commitment between layers. It holds the task and
 * commitment ids, the actual worked and remaining durations, the estimated worked and remaining
 * durations, and the resource's name. Actual and estimated values are separate fields. The
 * estimates are copied from whatever the domain entity's estimated fields hold when the DTO is
 * built. Both constructors that take durations go through one init method. Only the internal
 * constructor also sets an id and a resource name.
 */
namespace Unity.TimeboxerCore.DTO
{
    public class ResourceCommitmentTaskAllocationDTO : AbstractDTO
    {
        #region Member Variables
        private double _actualDurationWorked;
        private double _actualDurationRemaining;
        private double _estimatedDurationWorked;
        private double _estimatedDurationRemaining;
        private int _resourceCommitmentId;
        private int _taskId;
        private string _resourceName;
        #endregion

        #region Construction
        /// <summary>
        /// Uses the base class's parameterless constructor. Task and commitment ids start at zero
        /// and ResourceName stays null.
        /// </summary>
        public ResourceCommitmentTaskAllocationDTO()
        {
            _resourceCommitmentId = 0;
            _taskId = 0;
        }

        /// <summary>
        /// Used when converting a stored allocation. It keeps that allocation's id and the
        /// resource's full name, which no public member can set.
        /// </summary>
        internal ResourceCommitmentTaskAllocationDTO(int id, int taskId, int resourceCommitmentId,
            double actualDurationWorked, double actualDurationRemaining,
            double estimatedDurationWorked, double estimatedDurationRemaining, string resourceName)
            : base(id)
        {
            init(taskId, resourceCommitmentId, actualDurationWorked, actualDurationRemaining,
                estimatedDurationWorked, estimatedDurationRemaining);
            _resourceName = resourceName;
        }

        /// <summary>
        /// Chains to the default constructor first and then overwrites every duration and id.
        /// ResourceName stays null.
        /// </summary>
        public ResourceCommitmentTaskAllocationDTO(int taskId, int resourceCommitmentId,
            double actualDurationWorked, double actualDurationRemaining,
            double estimatedDurationWorked, double estimatedDurationRemaining)
            : this()
        {
            init(taskId, resourceCommitmentId, actualDurationWorked, actualDurationRemaining,
                estimatedDurationWorked, estimatedDurationRemaining);
        }

        /// <summary>
        /// Shared by both constructors that take durations, so the field assignments live in one
        /// place.
        /// </summary>
        private void init(int taskId, int resourceCommitmentId,
            double actualDurationWorked, double actualDurationRemaining,
            double estimatedDurationWorked, double estimatedDurationRemaining)
        {
            _actualDurationWorked = actualDurationWorked;
            _actualDurationRemaining = actualDurationRemaining;
            _estimatedDurationWorked = estimatedDurationWorked;
            _estimatedDurationRemaining = estimatedDurationRemaining;
            _resourceCommitmentId = resourceCommitmentId;
            _taskId = taskId;
        }
        #endregion

        #region Public Properties
        public double ActualDurationWorked
        {
            get { return _actualDurationWorked; }
            set { _actualDurationWorked = value; }
        }

        public double ActualDurationRemaining
        {
            get { return _actualDurationRemaining; }
            set { _actualDurationRemaining = value; }
        }

        public double EstimatedDurationWorked
        {
            get { return _estimatedDurationWorked; }
            set { _estimatedDurationWorked = value; }
        }

        public double EstimatedDurationRemaining
        {
            get { return _estimatedDurationRemaining; }
            set { _estimatedDurationRemaining = value; }
        }

        public int ResourceCommitmentId
        {
            get { return _resourceCommitmentId; }
            set { _resourceCommitmentId = value; }
        }

        public int TaskId
        {
            get { return _taskId; }
            set { _taskId = value; }
        }

        /// <summary>
        /// Read-only: it is filled only by the internal constructor.
        /// </summary>
        public string ResourceName
        {
            get { return _resourceName; }
        }
        #endregion
    }
}

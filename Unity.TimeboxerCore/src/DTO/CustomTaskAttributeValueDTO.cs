using System;
using Unity.TimeboxerCore.DomainEntities;

namespace Unity.TimeboxerCore.DTO
{
    /// <summary>
    /// Carries one custom attribute value for a task. The ID pair (task, attribute) is read-only;
    /// only Value can be changed by clients.
    /// </summary>
    public class CustomTaskAttributeValueDTO : AbstractDTO
    {

        private int _taskId;
        private int _ctaId;
        private object _value;

        public CustomTaskAttributeValueDTO()
            : base(0)
        {
            _taskId = 0;
            _ctaId = 0;
            _value = null;
        }

        // This constructor is internal because we don't want the client (Timebox View or Service tiers) to be able
        // to create these directly - they need to be created by AbstractDomainEntity
        internal CustomTaskAttributeValueDTO(int id, int taskId, int ctaId, Object value)
            : base(id)
        {
            init(taskId, ctaId, value);
        }

        /// <summary>
        /// Public form always gets Id 0, the marker for an unsaved value.
        /// </summary>
        public CustomTaskAttributeValueDTO(int taskId, int ctaId, Object value)
            : base(0)
        {
            init(taskId, ctaId, value);
        }

        private void init(int taskId, int ctaId, Object value)
        {
            _taskId = taskId;
            _ctaId = ctaId;
            _value = value;
        }

        public int TaskId
        {
            get
            {
                return _taskId;
            }
        }

        public int CustomTaskAttributeId
        {
            get
            {
                return _ctaId;
            }
        }

        public Object Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

    }
}

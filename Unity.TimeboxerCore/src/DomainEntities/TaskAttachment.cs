/*
 * An attachment that also records the task it belongs to, exposed through a virtual Parent
 * property like the other mapped properties.
 */
using NHibernate;
using NHibernate.Criterion;

namespace Unity.TimeboxerCore.DomainEntities
{
    class TaskAttachment : Attachment
    {
        Task _parent;

        public TaskAttachment() : base()
        {
            
        }

        public virtual Task Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                _parent = value;
            }
        }
    }
}

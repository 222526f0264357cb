/*
 * Ties a generic attachment to its owning timebox through a settable, virtual Parent property.
 */
namespace Unity.TimeboxerCore.DomainEntities {
    internal class TimeboxAttachment : Attachment {
        public virtual Timebox Parent {
            get { return _parent; }
            set { _parent = value; }
        }
        #region private fields
        private Timebox _parent;
        #endregion
    }
}

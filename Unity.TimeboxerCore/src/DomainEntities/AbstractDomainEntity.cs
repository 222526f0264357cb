/*
 * Base of the domain entities. It holds the Id and the creation and update times, and each
 * subclass must supply a DTO view of itself.
 */
using System;

namespace Unity.TimeboxerCore.DomainEntities
{
    public abstract class AbstractDomainEntity
    {
        protected DateTime _createdWhen;
        protected int _id;
        protected DateTime _updatedWhen;

        /// <summary>
        /// Each subclass builds its own DTO type. The property is internal, so only this assembly
        /// can read it.
        /// </summary>
        internal abstract DTO.AbstractDTO DTO
        {
            get;
        }

        /// <summary>
        /// Both timestamps start at construction in local time, and the Id starts at 0. No setter
        /// for Id is declared in this class.
        /// </summary>
        public AbstractDomainEntity()
        {
            _createdWhen = DateTime.Now;
            _id = 0;
            _updatedWhen = DateTime.Now;
        }

        public virtual DateTime CreatedWhen
        {
            get
            {
                return _createdWhen;
            }
            set
            {
                
                _createdWhen = value;
            }
        }

        public virtual int Id 
        { 
            get
            {
                return _id;
            }
        }

        public virtual DateTime UpdatedWhen
        {
            get
            {
                return _updatedWhen;
            }
            set
            {
                _updatedWhen = value;
            }
        }
    }
}

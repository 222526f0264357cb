/*
 * Domain entity for a user-defined task attribute: a name, a value type and a list of values. Its
 * DTO property builds a CustomTaskAttributeDTO. The default value text is worked out from the type
 * rather than stored.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Unity.TimeboxerCore.DTO;

namespace Unity.TimeboxerCore.DomainEntities
{
    internal class CustomTaskAttribute : AbstractDomainEntity
    {
        #region Member Variables
        private string _name;
        private Type _type;
        private IList _values;
        #endregion

        #region Construction
        /// <summary>
        /// The type starts as null, so TypeStr's getter cannot be used until a type is set.
        /// </summary>
        public CustomTaskAttribute()
        {
            _name = "";
            _type = null;
            _values = new List<object>();
        }

        /// <summary>
        /// After chaining to the default constructor, it sets name and type and gives the attribute
        /// a fresh empty values list.
        /// </summary>
        public CustomTaskAttribute(string name, Type type)
            : this()
        {
            _name = name;
            _type = type;
            _values = new List<object>();
        }
        #endregion

        #region Public Properties
        public virtual string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public virtual Type Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Exposes the type as its full name text, for example "System.Int32". Setting a name that
        /// Type.GetType cannot resolve sets the type to null.
        /// </summary>
        public virtual string TypeStr
        {
            get { return _type.ToString(); }
            set { _type = Type.GetType(value); }
        }

        /// <summary>
        /// Gives "" for string attributes and "0" for every other type, including a null type.
        /// </summary>
        public virtual string DefaultValueStr
        {
            get
            {
                if (Type == typeof(string))
                {
                    return "";
                }

                return "0";
            }
        }

        public virtual IList AttributeValues
        {
            get { return _values; }
            set { _values = value; }
        }
        #endregion

        #region Internal Properties
        internal override AbstractDTO DTO
        {
            get
            {
                return new CustomTaskAttributeDTO(Id, Name, Type, DefaultValueStr);
            }
        }
        #endregion
    }
}

/*
 * Links a task to a custom attribute and stores that attribute's value, converted to the
 * attribute's type. Value converts any object with Convert.ChangeType. ValueStr parses a string
 * and sends integer types through decimal first. The DTO getter copies the Id, the task id, the
 * attribute id and the value into a CustomTaskAttributeValueDTO.
 */
using System;
using NHibernate;
using NHibernate.Criterion;
using Unity.TimeboxerCore.DataAccess;
using Unity.TimeboxerCore.DTO;

namespace Unity.TimeboxerCore.DomainEntities
{
    internal class CustomTaskAttributeValue : AbstractDomainEntity
    {
        private CustomTaskAttribute _attribute;
        private Task _task;
        private Object _value;

        public CustomTaskAttributeValue()
            : base()
        {
            _attribute = null;
            _task = null;
            _value = null;
        }
                
        /// <summary>
        /// The attribute must be assigned before the value, because both setters read
        /// Attribute.Type. A null value is replaced by the attribute's default string.
        /// </summary>
        public CustomTaskAttributeValue(CustomTaskAttribute attribute, Task task, Object value)
            : this()
        {
            _attribute = attribute;
            _task = task;
            if( value == null)
            {
                ValueStr = Attribute.DefaultValueStr;
            }
            else
            {
                Value = value;
            }
        }

        public virtual CustomTaskAttribute Attribute
        {
            get
            {
                return _attribute;
            }
            set
            {
                _attribute = value;
            }
        }

        public virtual Task Task
        {
            get
            {
                return _task;
            }
            set
            {
                _task = value;
            }
        }

        public virtual Object Value
        {
            get
            {
                return _value;
            }
            set
            {
                // Throws if the value cannot be converted to the attribute's type. Attribute must
                // already be set.
                _value = Convert.ChangeType(value, Attribute.Type); 
            }
        }

        public virtual String ValueStr
        {
            get 
            { 
                // Throws when no value has been set, because _value is then null.
                return _value.ToString(); 
            }
            set 
            {
                // for integer attributes the valueStr can be something
                // like 340.0000, so it is read as a decimal first and
                // then converted to the integer type
                TypeCode typeCode = Type.GetTypeCode(Attribute.Type);
                // The TypeCode range from SByte to UInt64 covers the eight integer types. For
                // example, "340.0000" for an Int32 attribute parses to 340m and then converts to
                // 340.
                if (value != null && typeCode >= TypeCode.SByte && typeCode <= TypeCode.UInt64)
                {
                    _value = Convert.ChangeType(Decimal.Parse(value), Attribute.Type);
                }
                else
                {
                    // Non-integer types, and null strings, are handed straight to
                    // Convert.ChangeType.
                    _value = Convert.ChangeType(value, Attribute.Type);
                }

            }
        }

        internal override AbstractDTO DTO
        {
            get 
            { 
                return new CustomTaskAttributeValueDTO(Id, this.Task.Id, this.Attribute.Id, this.Value); 
            }
        }
    }
}

using System;
using NHibernate.Mapping;
using Unity.TimeboxerCore.Exceptions;

namespace Unity.TimeboxerCore.DomainEntities
{
    /// <summary>
    /// this is an example of how to store multiple parameters in the database.  Objects of this class
    /// must have a corresponding hibernate mapping file.
    /// 
    /// When you want to add multiple parameters, make sure to give one parameter for new (to prevent databases being unupgradable). 
    /// 
    /// You must add a corresponding method in the ParameterSQLDAO class, as well as the 
    /// IParameterDAO interface.
    /// 
    /// </summary>
    public class SystemParameter : AbstractDomainEntity
    {
        /// <summary>
        /// Stores one parameter as a name/value pair where the name is the ParameterType enum text.
        /// </summary>
        private ParameterType _parmType;
        private String _value;

        public SystemParameter() : base()
        {
            _parmType =  ParameterType.DEFAULT_WORKING_WEEK;
            _value = "";
        }

        public SystemParameter(ParameterType type, String value) : this()
        {
            _parmType = type;
            _value = value;
        }

        //The hibernate mapping file id maps to this property.  Make sure you set the property
        //in the file
        public virtual String Name
        {
            get 
            { 
                return _parmType.ToString(); 
            }
            set
            {
                _parmType = (ParameterType)Enum.Parse(typeof(ParameterType), value, true);
            }
        }

        public virtual String Value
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

        /// <summary>
        /// Only DEFAULT_WORKING_WEEK has a DTO; every other type throws, so each new ParameterType
        /// needs a case added here.
        /// </summary>
        internal override DTO.AbstractDTO DTO
        {
            get
            {
                switch (_parmType)
                {
                    case ParameterType.DEFAULT_WORKING_WEEK:
                        return new DTO.WorkingWeek(_value);
                    default:
                        throw new DTONotAvailableException("");
                }

            }
        }
    }
}

/*
 * Carries a custom task attribute's name, value type and default value, given as text. New
 * attributes get id zero, and attributes built from the domain entity keep their stored id. The
 * type is held as a System.Type. It can also be read and written through three labels, Integer,
 * Text and Decimal, which map to int, string and double.
 */
using System;

namespace Unity.TimeboxerCore.DTO
{
    public class CustomTaskAttributeDTO : AbstractDTO
    {
        #region Member Variables
        private string _name;
        private Type _type;
        private string _defaultValueStr;
        #endregion

        #region Construction
        /// <summary>
        /// Starts as a text attribute with an empty name, an empty default and id zero.
        /// </summary>
        public CustomTaskAttributeDTO()
            : base(0)
        {
            _name = "";
            _type = typeof(string);
            _defaultValueStr = "";
        }

        /// <summary>
        /// Keeps the given id, so the DTO refers to an existing stored attribute, as when
        /// CustomTaskAttribute builds it.
        /// </summary>
        internal CustomTaskAttributeDTO(int id, string name, Type type, string defaultValueStr)
            : base(id)
        {
            init(name, type, defaultValueStr);
        }

        public CustomTaskAttributeDTO(string name, Type type, string defaultValueStr)
            : base(0)
        {
            init(name, type, defaultValueStr);
        }

        private void init(string name, Type type, string defaultValueStr)
        {
            _name = name;
            _type = type;
            _defaultValueStr = defaultValueStr;
        }
        #endregion

        #region Public Properties
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public Type Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Read-only: it can be set only through the constructors.
        /// </summary>
        public string DefaultValueStr
        {
            get { return _defaultValueStr; }
        }

        /// <summary>
        /// The getter turns the held type into its label, for example typeof(double) gives
        /// "Decimal". Any other type gives an empty string. The setter picks the type from the
        /// label, for example "Integer" gives typeof(int). An unknown label leaves the current type
        /// unchanged.
        /// </summary>
        public string TypeName
        {
            get
            {
                string typeStr = "";
                switch (Type.ToString())
                {
                    case "System.Int32":
                        typeStr = "Integer";
                        break;
                    case "System.String":
                        typeStr = "Text";
                        break;
                    case "System.Double":
                        typeStr = "Decimal";
                        break;
                }

                return typeStr;
            }
            set
            {
                switch (value)
                {
                    case "Integer":
                        _type = typeof(int);
                        break;
                    case "Text":
                        _type = typeof(string);
                        break;
                    case "Decimal":
                        _type = typeof(double);
                        break;
                }
            }
        }
        #endregion
    }
}

/*
 * Lets the designer serialize and display ColumnClass values. CanConvertTo reports support for
 * InstanceDescriptor and string targets. ConvertTo turns a column either into a constructor call
 * that rebuilds it from its current settings, or into its ToString text. Any other destination
 * type is passed to the base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.ComponentModel.Design.Serialization;
using System.Drawing;

namespace Alnonix.SftTreeNET {
    /// <summary>
    /// Type converter for ColumnClass values. It only adds conversions *to* InstanceDescriptor and
    /// string; conversions *from* other types are left entirely to the base class.
    /// </summary>
    internal class ColumnConverter : TypeConverter {

        #region Default TypeConverter implementations
        /// <summary>
        /// Can convert instances of ColumnClass into some known type
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
            // can convert to: some known type, instance of InstanceDescriptor, string
            if (destinationType == typeof(InstanceDescriptor)) {
                // An InstanceDescriptor lets designer code serialization write a constructor call
                // that recreates the column.
                return true;
            }

            // can convert to: string
            if (destinationType == typeof(string)) {
                return true;
            }

            // Defers every other destination type to the base TypeConverter's default rules.
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Converts from some known type to created type's instance
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
            // to create instance of ColumnClass
            if (destinationType == typeof(InstanceDescriptor)) {

                // get InstanceDescriptor for created instance
                ColumnClass column = (ColumnClass)value;
                ConstructorInfo ci;
                // The Type array must match a ColumnClass constructor's parameter list exactly in
                // count, order and type. If no such constructor exists, GetConstructor returns
                // null. The first two int parameters take the width and the position.
                ci = typeof(ColumnClass).GetConstructor(new Type[]{
                    typeof(int),
                    typeof(int),
                    typeof(bool), // Resizable 
                    typeof(bool), // Reorderable
                    typeof(bool), // KeepPosition
                    typeof(int), // MinWidth
                    typeof(int), // MaxWidth
                    typeof(bool), // MergeWithNextDefault
                    typeof(bool), // MergeWithLowerDefault
                    typeof(bool), // AllowMergeFromPreviousDefault
                    typeof(bool), // AllowMergeFromUpperDefault
                    typeof(bool), // ShowToolTips
                    typeof(bool), // ShowHierarchy
                    typeof(Color), // BackColor
                    typeof(Color), // ForeColor
                    typeof(Color), // BackColorSelected
                    typeof(Color), // ForeColorSelected
					typeof(GridLinesOptStyleEnum), // GridLines
               });
             
                // The argument order must mirror the Type array above one to one: _Width,
                // Position, then the flags, limits, colors and grid style in the same sequence. A
                // shifted entry would pass values to the wrong parameters or fail type matching.
                object[] args = new object[] {
                     column._Width,
            column.Position,
            column.Resizable, 
            column.Reorderable, 
            column.KeepPosition,
            column.MinWidth, 
            column.MaxWidth, 
            column.MergeWithNextDefault, 
            column.MergeWithLowerDefault, 
            column.AllowMergeFromPreviousDefault, 
            column.AllowMergeFromUpperDefault, 
            column.ShowToolTips, 
            column.ShowHierarchy,
            column.BackColor,
					column.ForeColor,
					column.BackColorSelected,
					column.ForeColorSelected,
					column.GridLines
		};
                // Pairs the constructor with the captured values so serialized code recreates a
                // column with these settings.
                return new InstanceDescriptor(ci, args);

            }

            // to create string
            if (destinationType == typeof(string)) {
                // A null column converts to an empty string rather than failing on the cast.
                if (value == null) {
                    return "";
                } else {
                    ColumnClass column = (ColumnClass)value;
                    return column.ToString();
                }
            }

            // Destination types not handled above fall through to the base class.
            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
    }
}

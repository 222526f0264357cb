using System;
using System.ComponentModel;
using System.Windows.Forms;

using System.Globalization;

namespace Alnonix.Controls
{
	/// <summary>
	/// Lets the designer show the nested property group as a single placeholder string that expands
	/// to its members.
	/// </summary>
	class GadgetsClassConverter : ExpandableObjectConverter
	{		
		// Override CanConvertTo to indicate whether you support conversion 
		// to the given object type.
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
		{ 
			// Reporting string support is what allows the designer to show the text form of the
			// group.
			if (destinationType == typeof(string)) 
			{ return true;} 
			return base.CanConvertTo(context, destinationType); 
		} 

		// Override to perform the actual conversion. 
		public override object ConvertTo(ITypeDescriptorContext context,  
			System.Globalization.CultureInfo culture, object value, Type destinationType) 
		{ 
			// The text is always the same placeholder, whatever the value, including null.
			if (destinationType == typeof(string)) 
				return "(GadgetsClass)"; 
			return base.ConvertTo(context, culture, value, destinationType); 
		} 
	} //* GadgetsClassConverter
} //* namespace Alnonix.Controls

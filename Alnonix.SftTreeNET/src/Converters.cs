using System;
using System.ComponentModel;

namespace Alnonix.SftTreeNET
{
	/// <summary>
	/// Shows a fixed label in the property grid instead of a value list, while the properties stay
	/// expandable (as DimensionsClassConverter does).
	/// </summary>
	class LabelConverter : ExpandableObjectConverter
	{
		/// <summary>
		/// The label is fixed per subclass, so every instance shows the same text whatever its
		/// property values are.
		/// </summary>
		private readonly string m_Label;
		/// <summary>
		/// Only subclasses can supply the label, and each one passes a constant string.
		/// </summary>
		protected LabelConverter(string label) { m_Label = label; }

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			// String is always reported as convertible, so the grid asks ConvertTo for the label
			// instead of formatting the value.
			if (destinationType == typeof(string))
				return true;
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			// The value is ignored for strings: the stored label is returned for any object, null
			// included.
			if (destinationType == typeof(string))
				return m_Label;
			// Every other target type falls back to ExpandableObjectConverter.
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

	/// <summary>
	/// Each subclass only supplies the label text shown for its class in the grid.
	/// </summary>
	class SplitterClassConverter : LabelConverter { public SplitterClassConverter() : base("(SplitterClass)") { } }
	class LeftPaneConverter : LabelConverter { public LeftPaneConverter() : base("(LeftPane)") { } }
	class RightPaneConverter : LabelConverter { public RightPaneConverter() : base("(RightPane)") { } }
	class HeadersClassConverter : LabelConverter { public HeadersClassConverter() : base("(HeadersClass)") { } }
	class ButtonsClassConverter : LabelConverter { public ButtonsClassConverter() : base("(ButtonsClass)") { } }
	class FootersClassConverter : LabelConverter { public FootersClassConverter() : base("(FootersClass)") { } }
}

/*
 * Design-time helpers for ContentsClass. The editor declares a modal edit style but returns the
 * value it receives unchanged, and the converter shows any instance as the text (ContentsClass).
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using Alnonix.Controls;


namespace Alnonix.SftTreeNET
{
	internal class ContentsCollectionEditor : UITypeEditor
	{
		public ContentsCollectionEditor()
		{
		}
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
		 	return UITypeEditorEditStyle.Modal;
		}
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object o)
		{
			return o;
		}
	}
	internal class ContentsConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType)
        {
            if (destinationType == typeof(string))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // Every value converts to the same fixed text; other target types fall back to the
            // base converter.
            if (destinationType == typeof(string))
                return "(ContentsClass)";
            return base.ConvertTo(context, culture, value, destinationType);
        }
	}
}

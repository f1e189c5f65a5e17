/*
 * Lets a property grid show a nested options object as an expandable node whose collapsed text is
 * a type display name in parentheses; other conversions go to ExpandableObjectConverter.
 */
#region Using directives
using System;
using System.Drawing.Design;
using System.ComponentModel;
using DevExpress.XtraPrinting.Native;
using System.Globalization;
#endregion
namespace DevExpress.XtraPrinting.Native { 
	public class LocalizableObjectConverter : ExpandableObjectConverter {
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
			return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
		}
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
			if(destinationType == typeof(string)) {
				// The value is ignored: the text comes from the declared property type, so context
				// and its PropertyDescriptor must be present.
				return string.Format("({0})", DevExpress.XtraPrinting.Native.DisplayTypeNameHelper.GetDisplayTypeName(context.PropertyDescriptor.PropertyType)); 
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}

/*
 * Image format converter that limits the property grid's list of formats to those
 * ImageExportOptions accepts, and shows format names in upper case.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Design;
using System.Collections.Generic;
using System.Globalization;
using System.ComponentModel.Design;
namespace DevExpress.XtraPrinting.Native {
    public class PSImageFormatConverter : ImageFormatConverter {
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
            StandardValuesCollection standards = base.GetStandardValues(context);
            List<ImageFormat> supportedFormats = new List<ImageFormat>();
            // Standard values come from the base list in its order, and a format rejected by
            // GetImageFormatSupported is simply left out.
            foreach(ImageFormat format in standards) {
                if(ImageExportOptions.GetImageFormatSupported(format))
                    supportedFormats.Add(format);
            }
            return new StandardValuesCollection(supportedFormats);
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
            if(destinationType == typeof(string))
                return base.ConvertTo(context, culture, value, destinationType).ToString().ToUpper(culture);
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}

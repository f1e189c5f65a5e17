/*
 * Tests for the printing library's converters: mapping string and editor alignments to text
 * alignments, the image formats offered for export, and display names that come from the
 * property-name resources, including the localized name shown for a nested options object.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Native;
using Xunit;

namespace DevExpress.Tests {
	public class ConverterTests {
		[Fact]
		public void TextAlignmentConverterMapsBothAlignmentPairs() {
			StringAlignment[] order = { StringAlignment.Near, StringAlignment.Center, StringAlignment.Far };
			// Text alignments are numbered row by row: vertical position times three plus
			// horizontal position. A Far line with a Center column therefore gives 7.
			for(int line = 0; line < 3; line++)
				for(int column = 0; column < 3; column++)
					Assert.Equal((TextAlignment)(line * 3 + column), TextAlignmentConverter.ToTextAlignment(order[column], order[line]));
			// A horizontal value outside the enum falls back to TopLeft, whatever the vertical
			// value is.
			Assert.Equal(TextAlignment.TopLeft, TextAlignmentConverter.ToTextAlignment((StringAlignment)7, StringAlignment.Far));
			Assert.Equal(TextAlignment.BottomRight, TextAlignmentConverter.ToTextAlignment(HorzAlignment.Far, VertAlignment.Bottom));
			Assert.Equal(TextAlignment.MiddleCenter, TextAlignmentConverter.ToTextAlignment(HorzAlignment.Center, VertAlignment.Center));
			Assert.Equal(TextAlignment.TopLeft, TextAlignmentConverter.ToTextAlignment(HorzAlignment.Near, VertAlignment.Top));
		}
		[Fact]
		public void PSImageFormatConverterOffersOnlyWritableFormatsInUpperCase() {
			PSImageFormatConverter converter = new PSImageFormatConverter();
			ImageFormat[] offered = converter.GetStandardValues(null).Cast<ImageFormat>().ToArray();
			Assert.Contains(ImageFormat.Png, offered);
			// Formats that cannot be written, such as the in-memory bitmap, are not offered.
			Assert.DoesNotContain(ImageFormat.MemoryBmp, offered);
			Assert.Equal("PNG", converter.ConvertTo(null, CultureInfo.InvariantCulture, ImageFormat.Png, typeof(string)));
		}
		[Fact]
		public void DisplayNamesComeFromPropertyNamesRes() {
			PropertyDescriptor rowsLimit = TypeDescriptor.GetProperties(typeof(XlsExportOptions))["Ignore65536RowsLimit"];
			// The display name splits the property name into words, and the number stays whole.
			Assert.Equal("Ignore 65536 Rows Limit", rowsLimit.DisplayName);
			Assert.Equal("Sheet Name", PropertyNamesRes.DevExpress_XtraPrinting_XlsExportOptions_SheetName);
			PropertyDescriptor options = TypeDescriptor.GetProperties(typeof(OptionsHolder))["Options"];
			LocalizableObjectConverter converter = new LocalizableObjectConverter();
			// The converter reads the property from the context and shows the type's display name
			// in parentheses.
			Assert.Equal("(Xls Export Options)", converter.ConvertTo(new Context(options), null, new XlsExportOptions(), typeof(string)));
		}
		class OptionsHolder {
			public XlsExportOptions Options { get; set; }
		}
		/// <summary>
		/// A minimal context that supplies only the property descriptor; all other members return
		/// nothing.
		/// </summary>
		class Context : ITypeDescriptorContext {
			readonly PropertyDescriptor property;
			public Context(PropertyDescriptor property) { this.property = property; }
			public PropertyDescriptor PropertyDescriptor { get { return property; } }
			public IContainer Container { get { return null; } }
			public object Instance { get { return null; } }
			public void OnComponentChanged() { }
			public bool OnComponentChanging() { return true; }
			public object GetService(Type serviceType) { return null; }
		}
	}
}

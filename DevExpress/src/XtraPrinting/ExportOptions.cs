using System.Drawing.Imaging;

namespace DevExpress.XtraPrinting {
	// The options of the other export formats, handed on unchanged to the printing library.
	public class XlsxExportOptions { }
	public class HtmlExportOptions { }
	public class MhtExportOptions { }
	public class PdfExportOptions { }
	public class TextExportOptions { }
	public class CsvExportOptions { }
	public class ImageExportOptions {
		/// <summary>
		/// A format is supported when an image encoder can write it.
		/// </summary>
		public static bool GetImageFormatSupported(ImageFormat format) {
			foreach(ImageCodecInfo encoder in ImageCodecInfo.GetImageEncoders()) {
				if(encoder.FormatID == format.Guid)
					return true;
			}
			return false;
		}
	}
}

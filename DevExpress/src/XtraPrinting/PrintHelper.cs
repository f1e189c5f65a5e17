/*
 * Exposes the printing, preview, export and page-setup operations of PrintHelperBase under the
 * public XtraPrinting namespace. Each member passes its arguments unchanged to the base member of
 * the same name and returns its result. The class adds no state of its own, so it shares the
 * base's static printing system, page settings and exception flag with every other caller of
 * PrintHelperBase.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraPrinting.Native;
using System.Drawing.Printing;
using System.IO;
using DevExpress.LookAndFeel;
namespace DevExpress.XtraPrinting {
	/// <summary>
	/// Callers are warned to move to the ComponentPrinter class; every member here still works
	/// through PrintHelperBase.
	/// </summary>
	[Obsolete("Use DevExpress.XtraPrinting.ComponentPrinter class in DevExpress.Printing.Core library instead")]
	public class PrintHelper : PrintHelperBase {
		/// <summary>
		/// These static members share names with the base members and hide them; each calls the
		/// base explicitly, so setting the flag here changes the same static field the base reads.
		/// </summary>
		public static bool ThrowExceptionIfPrintingNotAvailable { get { return PrintHelperBase.ThrowExceptionIfPrintingNotAvailable; } set { PrintHelperBase.ThrowExceptionIfPrintingNotAvailable = value; } }
		public static bool IsPrintingAvailable { get { return PrintHelperBase.IsPrintingAvailable; } }
		/// <summary>
		/// Returns the shared instance, creating it on first use, or null when printing is
		/// unavailable.
		/// </summary>
		public static IPrintingSystem GetCurrentPS() {
			return PrintHelperBase.GetCurrentPS();
		}
		/// <summary>
		/// Print and ShowPrintDialog return the link built for the printable, or null if none could
		/// be made, not the outcome of printing.
		/// </summary>
		public static object Print(IPrintable printable) {
			return PrintHelperBase.Print(printable);
		}
		public static object ShowPrintDialog(IPrintable printable) {
			return PrintHelperBase.ShowPrintDialog(printable);
		}
		/// <summary>
		/// The Xls and Xlsx overloads differ only in the target, a file path or a stream, and in
		/// whether export options are passed; all run on the shared printing system.
		/// </summary>
		public static object ExportToXls(IPrintable printable, string filePath) {
			return PrintHelperBase.ExportToXls(printable, filePath);
		}
		public static object ExportToXls(IPrintable printable, string filePath, XlsExportOptions options) {
			return PrintHelperBase.ExportToXls(printable, filePath, options);
		}
		public static object ExportToXls(IPrintable printable, Stream stream) {
			return PrintHelperBase.ExportToXls(printable, stream);
		}
		public static object ExportToXls(IPrintable printable, Stream stream, XlsExportOptions options) {
			return PrintHelperBase.ExportToXls(printable, stream, options);
		}
		public static object ExportToXlsx(IPrintable printable, string filePath) {
			return PrintHelperBase.ExportToXlsx(printable, filePath);
		}
		public static object ExportToXlsx(IPrintable printable, string filePath, XlsxExportOptions options) {
			return PrintHelperBase.ExportToXlsx(printable, filePath, options);
		}
		public static object ExportToXlsx(IPrintable printable, Stream stream) {
			return PrintHelperBase.ExportToXlsx(printable, stream);
		}
		public static object ExportToXlsx(IPrintable printable, Stream stream, XlsxExportOptions options) {
			return PrintHelperBase.ExportToXlsx(printable, stream, options);
		}
		/// <summary>
		/// Image export follows the same forwarding, with path and stream forms, each with or
		/// without options.
		/// </summary>
		public static object ExportToImage(IPrintable printable, string filePath) {
			return PrintHelperBase.ExportToImage(printable, filePath);
		}
		public static object ExportToImage(IPrintable printable, Stream stream) {
			return PrintHelperBase.ExportToImage(printable, stream);
		}
		public static object ExportToImage(IPrintable printable, string filePath, ImageExportOptions options) {
			return PrintHelperBase.ExportToImage(printable, filePath, options);
		}
		public static object ExportToImage(IPrintable printable, Stream stream, ImageExportOptions options) {
			return PrintHelperBase.ExportToImage(printable, stream, options);
		}
		/// <summary>
		/// Rtf has only path and stream forms, with no options overload.
		/// </summary>
		public static object ExportToRtf(IPrintable printable, string filePath) {
			return PrintHelperBase.ExportToRtf(printable, filePath);
		}
		public static object ExportToRtf(IPrintable printable, Stream stream) {
			return PrintHelperBase.ExportToRtf(printable, stream);
		}
		public static object ExportToHtml(IPrintable printable, string filePath) {
			return PrintHelperBase.ExportToHtml(printable, filePath);
		}
		public static object ExportToHtml(IPrintable printable, string filePath, HtmlExportOptions options) {
			return PrintHelperBase.ExportToHtml(printable, filePath, options);
		}
		public static object ExportToHtml(IPrintable printable, Stream stream) {
			return PrintHelperBase.ExportToHtml(printable, stream);
		}
		public static object ExportToHtml(IPrintable printable, Stream stream, HtmlExportOptions options) {
			return PrintHelperBase.ExportToHtml(printable, stream, options);
		}
		/// <summary>
		/// For Mht, the stream form exists only together with options.
		/// </summary>
		public static object ExportToMht(IPrintable printable, string filePath) {
			return PrintHelperBase.ExportToMht(printable, filePath);
		}
		public static object ExportToMht(IPrintable printable, string filePath, MhtExportOptions options) {
			return PrintHelperBase.ExportToMht(printable, filePath, options);
		}
		public static object ExportToMht(IPrintable printable, Stream stream, MhtExportOptions options) {
			return PrintHelperBase.ExportToMht(printable, stream, options);
		}
		/// <summary>
		/// The Pdf, Text and Csv groups below each offer path and stream forms, with and without
		/// options.
		/// </summary>
		public static object ExportToPdf(IPrintable printable, string filePath) {
			return PrintHelperBase.ExportToPdf(printable, filePath);
		}
		public static object ExportToPdf(IPrintable printable, string filePath, PdfExportOptions options) {
			return PrintHelperBase.ExportToPdf(printable, filePath, options);
		}
		public static object ExportToPdf(IPrintable printable, Stream stream) {
			return PrintHelperBase.ExportToPdf(printable, stream);
		}
		public static object ExportToPdf(IPrintable printable, Stream stream, PdfExportOptions options) {
			return PrintHelperBase.ExportToPdf(printable, stream, options);
		}
		public static object ExportToText(IPrintable printable, string filePath) {
			return PrintHelperBase.ExportToText(printable, filePath);
		}
		public static object ExportToText(IPrintable printable, string filePath, TextExportOptions options) {
			return PrintHelperBase.ExportToText(printable, filePath, options);
		}
		public static object ExportToText(IPrintable printable, Stream stream) {
			return PrintHelperBase.ExportToText(printable, stream);
		}
		public static object ExportToText(IPrintable printable, Stream stream, TextExportOptions options) {
			return PrintHelperBase.ExportToText(printable, stream, options);
		}
		public static object ExportToCsv(IPrintable printable, string filePath) {
			return PrintHelperBase.ExportToCsv(printable, filePath);
		}
		public static object ExportToCsv(IPrintable printable, string filePath, CsvExportOptions options) {
			return PrintHelperBase.ExportToCsv(printable, filePath, options);
		}
		public static object ExportToCsv(IPrintable printable, Stream stream) {
			return PrintHelperBase.ExportToCsv(printable, stream);
		}
		public static object ExportToCsv(IPrintable printable, Stream stream, CsvExportOptions options) {
			return PrintHelperBase.ExportToCsv(printable, stream, options);
		}
		/// <summary>
		/// Affects every link built afterwards through this class or the base, since both read the
		/// same static field.
		/// </summary>
		public static void SetPageSettings(PageSettings newPageSettings) {
			PrintHelperBase.SetPageSettings(newPageSettings);
		}
		/// <summary>
		/// Without a look and feel argument, the printable's own look and feel is used when it
		/// provides one.
		/// </summary>
		public static object ShowPreview(IPrintable printable) {
			return PrintHelperBase.ShowPreview(printable);
		}
		public static object ShowPreview(IPrintable printable, bool showRibbonPreview) {
			return PrintHelperBase.ShowPreview(printable, showRibbonPreview);
		}
		/// <summary>
		/// The given look and feel, even null, is passed to the preview as is, and the printable's
		/// own is not consulted.
		/// </summary>
		public static object ShowPreview(IPrintable printable, UserLookAndFeel lookAndFeel) {
			return PrintHelperBase.ShowPreview(printable, lookAndFeel);
		}
		/// <summary>
		/// showRibbonPreview makes the base invoke ShowRibbonPreview instead of ShowPreview on the
		/// link.
		/// </summary>
		public static object ShowPreview(IPrintable printable, UserLookAndFeel lookAndFeel, bool showRibbonPreview) {
			return PrintHelperBase.ShowPreview(printable, lookAndFeel, showRibbonPreview);
		}
		/// <summary>
		/// Builds into the supplied printing system instead of the shared one and neither shows nor
		/// exports anything.
		/// </summary>
		public static object CreateDocument(IPrintable printable, IPrintingSystem ps) {
			return PrintHelperBase.CreateDocument(printable, ps);
		}
	}
}

// Plain stand-in for the printing system of the printing library, which no registry serves. It holds the
// document a link records into it and exports a short plain-text description of that document in place
// of the rendered pages; no rendering engine is written. The export options are left to that engine.
using System;
using System.IO;
using System.Text;

namespace DevExpress.XtraPrinting {
	public class PrintingSystem : PrintingSystemBase {
		readonly Document document = new Document();
		public override IDisposable Document { get { return document; } }

		/// <summary>
		/// Each export here writes the document's plain-text description, headed by the format's
		/// name, and ignores any options argument; the library itself renders the pages in the
		/// named format.
		/// </summary>
		public void ExportToXls(string filePath) { Export("Xls", filePath); }
		public void ExportToXls(string filePath, XlsExportOptions options) { Export("Xls", filePath); }
		public void ExportToXls(Stream stream) { Export("Xls", stream); }
		public void ExportToXls(Stream stream, XlsExportOptions options) { Export("Xls", stream); }
		public void ExportToXlsx(string filePath) { Export("Xlsx", filePath); }
		public void ExportToXlsx(string filePath, XlsxExportOptions options) { Export("Xlsx", filePath); }
		public void ExportToXlsx(Stream stream) { Export("Xlsx", stream); }
		public void ExportToXlsx(Stream stream, XlsxExportOptions options) { Export("Xlsx", stream); }
		public void ExportToImage(string filePath) { Export("Image", filePath); }
		public void ExportToImage(string filePath, ImageExportOptions options) { Export("Image", filePath); }
		public void ExportToImage(Stream stream) { Export("Image", stream); }
		public void ExportToImage(Stream stream, ImageExportOptions options) { Export("Image", stream); }
		public void ExportToRtf(string filePath) { Export("Rtf", filePath); }
		public void ExportToRtf(Stream stream) { Export("Rtf", stream); }
		public void ExportToHtml(string filePath) { Export("Html", filePath); }
		public void ExportToHtml(string filePath, HtmlExportOptions options) { Export("Html", filePath); }
		public void ExportToHtml(Stream stream) { Export("Html", stream); }
		public void ExportToHtml(Stream stream, HtmlExportOptions options) { Export("Html", stream); }
		public void ExportToMht(string filePath) { Export("Mht", filePath); }
		public void ExportToMht(string filePath, MhtExportOptions options) { Export("Mht", filePath); }
		public void ExportToMht(Stream stream, MhtExportOptions options) { Export("Mht", stream); }
		public void ExportToPdf(string filePath) { Export("Pdf", filePath); }
		public void ExportToPdf(string filePath, PdfExportOptions options) { Export("Pdf", filePath); }
		public void ExportToPdf(Stream stream) { Export("Pdf", stream); }
		public void ExportToPdf(Stream stream, PdfExportOptions options) { Export("Pdf", stream); }
		public void ExportToText(string filePath) { Export("Text", filePath); }
		public void ExportToText(string filePath, TextExportOptions options) { Export("Text", filePath); }
		public void ExportToText(Stream stream) { Export("Text", stream); }
		public void ExportToText(Stream stream, TextExportOptions options) { Export("Text", stream); }
		public void ExportToCsv(string filePath) { Export("Csv", filePath); }
		public void ExportToCsv(string filePath, CsvExportOptions options) { Export("Csv", filePath); }
		public void ExportToCsv(Stream stream) { Export("Csv", stream); }
		public void ExportToCsv(Stream stream, CsvExportOptions options) { Export("Csv", stream); }

		void Export(string format, string filePath) {
			File.WriteAllText(filePath, document.Describe(format));
		}
		/// <summary>
		/// Writes at the stream's position and leaves the stream open for the caller.
		/// </summary>
		void Export(string format, Stream stream) {
			byte[] bytes = Encoding.UTF8.GetBytes(document.Describe(format));
			stream.Write(bytes, 0, bytes.Length);
		}
	}
}

// Plain stand-in for the link of the printing library that builds a printable component's document into a
// printing system. It records the component and the page settings it holds into that system's document;
// printing and previews show nothing here, as there is no printer or viewer.
using System.Drawing;
using System.Drawing.Printing;
using DevExpress.LookAndFeel;
using DevExpress.XtraPrintingLinks;

namespace DevExpress.XtraPrinting {
	/// <summary>
	/// Without page settings from a helper the link keeps a portrait Letter page with one-inch margins.
	/// </summary>
	public class PrintableComponentLink : PrintableComponentLinkBase {
		public PaperKind PaperKind { get; set; } = PaperKind.Letter;
		/// <summary>
		/// Read only when PaperKind is Custom.
		/// </summary>
		public Size CustomPaperSize { get; set; }
		public string PaperName { get; set; } = "Letter";
		public bool Landscape { get; set; }
		public Margins Margins { get; set; } = new Margins(100, 100, 100, 100);
		/// <summary>
		/// The name under which helpers bind the link by reflection; the same system as PrintingSystemBase.
		/// </summary>
		public PrintingSystemBase PrintingSystem { get { return PrintingSystemBase; } set { PrintingSystemBase = value; } }

		public override void CreateDocument() {
			CreateDocument(false);
		}
		/// <summary>
		/// Recording is immediate, so the document is complete on return whether or not a background
		/// build was allowed.
		/// </summary>
		public void CreateDocument(bool buildInBackground) {
			((Document)PrintingSystemBase.Document).Record(this);
		}
		// No printer or viewer here: these leave the created document as it is.
		public void Print(string printerName) { }
		public void PrintDlg() { }
		public void ShowPreview(UserLookAndFeel lookAndFeel) { }
		public void ShowRibbonPreview(UserLookAndFeel lookAndFeel) { }
	}
}

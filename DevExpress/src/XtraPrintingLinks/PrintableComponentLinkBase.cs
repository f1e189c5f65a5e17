using DevExpress.XtraPrinting;

namespace DevExpress.XtraPrintingLinks {
	/// <summary>
	/// A link that builds the document of one printable component into a printing system; the
	/// printing library loaded at run time supplies the implementation.
	/// </summary>
	public abstract class PrintableComponentLinkBase : ILink {
		public VerticalContentSplitting VerticalContentSplitting { get; set; }
		public PrintingSystemBase PrintingSystemBase { get; set; }
		public IPrintable Component { get; set; }
		public abstract void CreateDocument();
	}
}

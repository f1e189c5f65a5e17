// Plain stand-in for the document of the printing library's printing system: instead of pages it records
// what a link held when the document was created, the component and the page settings.
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;

namespace DevExpress.XtraPrinting {
	/// <summary>
	/// Disposing the document clears it; the printing system keeps the same instance for the next link.
	/// </summary>
	public class Document : IDisposable {
		IPrintable component;
		PaperKind paperKind;
		Size customPaperSize;
		string paperName;
		bool landscape;
		Margins margins;

		internal void Record(PrintableComponentLink link) {
			component = link.Component;
			paperKind = link.PaperKind;
			customPaperSize = link.CustomPaperSize;
			paperName = link.PaperName;
			landscape = link.Landscape;
			margins = (Margins)link.Margins.Clone();
		}
		public void Dispose() {
			component = null;
			paperName = null;
			margins = null;
		}
		/// <summary>
		/// Sizes and margins are in hundredths of an inch, as the page settings give them.
		/// </summary>
		internal string Describe(string format) {
			StringBuilder text = new StringBuilder();
			text.AppendLine("format: " + format);
			if(component == null) {
				text.AppendLine("no document");
				return text.ToString();
			}
			text.AppendLine("component: " + component.GetType().FullName);
			text.Append("paper: " + paperName + " (" + paperKind);
			if(paperKind == PaperKind.Custom)
				text.Append(", " + customPaperSize.Width + " x " + customPaperSize.Height);
			text.AppendLine(")");
			text.AppendLine("orientation: " + (landscape ? "landscape" : "portrait"));
			text.AppendLine("margins: left " + margins.Left + ", right " + margins.Right + ", top " + margins.Top + ", bottom " + margins.Bottom);
			return text.ToString();
		}
	}
}

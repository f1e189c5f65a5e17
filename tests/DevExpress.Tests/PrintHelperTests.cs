/*
 * Tests that exports through the static print helper and through a dynamic helper write the page
 * settings in effect, then end the printable's activity. The text output is searched for the
 * format, component, paper, orientation and margin lines.
 */
#pragma warning disable 618
using System.Drawing.Printing;
using System.IO;
using System.Text;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Native;
using Xunit;

namespace DevExpress.Tests {
	/// <summary>
	/// The printing library stand-in lies beside the tests, so the helpers find it by name. Page settings
	/// are read under Mono only with a printer installed (.ci/run adds a print queue).
	/// </summary>
	public class PrintHelperTests {
		/// <summary>
		/// Logs each activity call, so the order of start and end can be checked.
		/// </summary>
		class Printable : IPrintableEx {
			public string Log = "";
			public void OnStartActivity() { Log += "start;"; }
			public void OnEndActivity() { Log += "end;"; }
		}
		static PageSettings ReceiptInLandscape() {
			PageSettings pageSettings = new PageSettings();
			// PaperSize measures in hundredths of an inch. The name and both sizes appear in the
			// exported text.
			pageSettings.PaperSize = new PaperSize("Receipt", 300, 600);
			pageSettings.Landscape = true;
			// Margins take left, right, top and bottom in that order, the same order the export
			// writes them.
			pageSettings.Margins = new Margins(50, 50, 25, 25);
			return pageSettings;
		}
		[Fact]
		public void PrintHelperExportsWithThePageSettingsThenEndsTheActivity() {
			Printable printable = new Printable();
			PrintHelper.SetPageSettings(ReceiptInLandscape());
			try {
				MemoryStream stream = new MemoryStream();
				Assert.NotNull(PrintHelper.ExportToText(printable, stream, new TextExportOptions()));
				string text = Encoding.UTF8.GetString(stream.ToArray());
				Assert.Contains("format: Text", text);
				Assert.Contains("component: " + typeof(Printable).FullName, text);
				Assert.Contains("paper: Receipt (Custom, 300 x 600)", text);
				Assert.Contains("orientation: landscape", text);
				Assert.Contains("margins: left 50, right 50, top 25, bottom 25", text);
				Assert.Equal("start;end;", printable.Log);
			}
			finally {
				// The page settings are static, so they are reset to keep them out of other tests.
				PrintHelper.SetPageSettings(null);
			}
		}
		[Fact]
		public void DynamicPrintHelperExportsToAFileWithItsPageSettingsAndEndsAPrint() {
			Printable printable = new Printable();
			DynamicPrintHelperBase helper = new DynamicPrintHelperBase();
			helper.PageSettings = ReceiptInLandscape();
			string path = Path.GetTempFileName();
			try {
				helper.ExportToCsv(printable, path);
				string text = File.ReadAllText(path);
				Assert.Contains("format: Csv", text);
				Assert.Contains("paper: Receipt (Custom, 300 x 600)", text);
				Assert.Contains("orientation: landscape", text);
				// Print ends the activity without starting one, so only "end;" is logged.
				helper.Print(printable);
				Assert.Equal("end;", printable.Log);
			}
			finally {
				File.Delete(path);
			}
		}
	}
}

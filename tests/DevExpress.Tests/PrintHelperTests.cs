#pragma warning disable 618
using System;
using System.IO;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Native;
using Xunit;

namespace DevExpress.Tests {
	public class PrintHelperTests {
		class Printable : IPrintableEx {
			public int Started, Ended;
			public void OnStartActivity() { Started++; }
			public void OnEndActivity() { Ended++; }
		}
		[Fact]
		public void PrintHelperIsQuietWithoutTheLibraryUnlessAskedToThrowOnce() {
			Printable printable = new Printable();
			Assert.False(PrintHelper.IsPrintingAvailable);
			PrintHelper.ThrowExceptionIfPrintingNotAvailable = false;
			Assert.Null(PrintHelper.ExportToXls(printable, new MemoryStream(), new XlsExportOptions()));
			Assert.Null(PrintHelper.Print(printable));
			Assert.Null(PrintHelper.GetCurrentPS());
			Assert.Equal(1, printable.Ended);
			PrintHelper.ThrowExceptionIfPrintingNotAvailable = true;
			Exception error = Assert.Throws<Exception>(() => PrintHelper.ExportToPdf(printable, "out.pdf"));
			Assert.Equal("DevExpress.XtraPrinting isn't found.", error.Message);
			Assert.Null(PrintHelper.ShowPreview(printable, true));
			Assert.Equal(0, printable.Started);
			Assert.Equal(1, printable.Ended);
		}
		[Fact]
		public void DynamicPrintHelperThrowsOnExportAndEndsPrintQuietly() {
			Printable printable = new Printable();
			DynamicPrintHelperBase helper = new DynamicPrintHelperBase();
			Assert.False(helper.IsPrintingAvailable);
			Assert.Null(helper.CreateLink(printable));
			Exception error = Assert.Throws<Exception>(() => helper.ExportToCsv(printable, "out.csv"));
			Assert.Equal("XtraPrinting dll is not available.", error.Message);
			helper.Print(printable);
			helper.ShowPreview(printable, true);
			Assert.Equal(0, printable.Started);
			Assert.Equal(2, printable.Ended);
		}
	}
}

/*
 * Checks XlsExportOptions through its public members: the SheetName setter is expected to clean
 * the given text, and CloneOptions and Assign are each expected to give a separate object that
 * carries every option of the source.
 */
using DevExpress.XtraPrinting;
using Xunit;

namespace DevExpress.Tests {
	public class XlsExportOptionsTests {
		[Theory]
		[InlineData(@"Q1/Q2: [Sales] *Report?\", "Q1Q2 Sales Report")]
		[InlineData("A very long sheet name: more than 31 characters", "A very long sheet name more tha")]
		[InlineData("[*?]", "Sheet1")]
		public void SheetNameDropsForbiddenSymbolsThenCutsAndFallsBack(string given, string expected) {
			XlsExportOptions options = new XlsExportOptions();
			options.SheetName = given;
			Assert.Equal(expected, options.SheetName);
		}
		[Fact]
		public void AssignAndCloneCarryEveryOption() {
			XlsExportOptions source = new XlsExportOptions(false, true, false, true, true);
			source.SheetName = "Totals";
			XlsExportOptions clone = (XlsExportOptions)source.CloneOptions();
			XlsExportOptions assigned = new XlsExportOptions();
			assigned.Assign(source);
			foreach(XlsExportOptions copy in new[] { clone, assigned }) {
				Assert.NotSame(source, copy);
				Assert.False(copy.UseNativeFormat);
				Assert.True(copy.ShowGridLines);
				Assert.False(copy.ExportHyperlinks);
				Assert.True(copy.Ignore256ColumnsLimit);
				Assert.True(copy.Ignore65536RowsLimit);
				Assert.Equal("Totals", copy.SheetName);
			}
		}
	}
}

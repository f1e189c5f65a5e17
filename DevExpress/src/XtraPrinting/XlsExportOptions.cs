/*
 * Holds the settings for exporting a document to an XLS workbook: native cell formatting, grid
 * lines, hyperlinks, the sheet name, and whether the 256-column and 65536-row limits are ignored.
 * Each property is serializable and has a DefaultValue equal to its field initializer, so
 * designers treat those values as unchanged. ValidSheetName cleans the sheet name both when it is
 * set and when it is copied through Assign, so the stored name is never empty and never longer
 * than 31 characters. CloneOptions and Assign connect the class to the copying done through
 * ExportOptionsBase.
 */
#region Using directives

using System;
using System.Runtime;
using System.Drawing.Design;
using System.ComponentModel;
using DevExpress.XtraPrinting.Native;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.Utils.Serializing;
#endregion
namespace DevExpress.XtraPrinting {
	[
	DXDisplayName(typeof(DevExpress.Utils.ResFinder), "PropertyNamesRes", "DevExpress.XtraPrinting.XlsExportOptions")
	]
	public class XlsExportOptions : ExportOptionsBase {
		/// <summary>
		/// Characters stripped from sheet names; each one is removed wherever it occurs, not
		/// replaced.
		/// </summary>
		static readonly string[] unvalideSymbols = new string[] { ":", @"\", "/", "?", "*", "[", "]" };
		/// <summary>
		/// Maximum sheet name length kept after stripping; longer names are cut to their first 31
		/// characters.
		/// </summary>
		static readonly byte validLength = 31; 		
		private bool useNativeFormat = true;
		private bool showGridLines;
		private bool exportHyperlinks = true;
		private bool ignore256ColumnsLimit;
		private bool ignore65536RowsLimit;
		private const string DefaultSheetName = "Sheet1";
		private string sheetName = DefaultSheetName;
		/// <summary>
		/// Strips the listed characters, then truncates, then substitutes Sheet1 if nothing is
		/// left; e.g. "Q1/Q2: Sales" becomes "Q1Q2 Sales", and "[*]" becomes Sheet1. Because
		/// stripping comes before truncating, the 31-character cut counts only the characters that
		/// are kept.
		/// </summary>
		static string ValidSheetName(string sheetName) {
			string result = sheetName;
			foreach(string symbol in unvalideSymbols) {
				if(result.Contains(symbol)) {
					result = result.Replace(symbol, string.Empty);
				}
			}
			if(result.Length > validLength) {
				result = result.Substring(0, validLength);
			}
			return string.IsNullOrEmpty(result) ? DefaultSheetName : result;
		}
		[
		DefaultValue(true),
		TypeConverter(typeof(DevExpress.Utils.Design.BooleanTypeConverter)),
		DXDisplayName(typeof(DevExpress.Utils.ResFinder), "PropertyNamesRes", "DevExpress.XtraPrinting.XlsExportOptions.UseNativeFormat"),
		Description("Gets or sets a value indicating whether the cells in the resulting XLS document should use the same formatting as the origin document."),
		XtraSerializableProperty
		]
		public bool UseNativeFormat { 
			get { return useNativeFormat; }
			set { useNativeFormat = value; }
		}
		[
		DefaultValue(true),
		TypeConverter(typeof(DevExpress.Utils.Design.BooleanTypeConverter)),
		DXDisplayName(typeof(DevExpress.Utils.ResFinder), "PropertyNamesRes", "DevExpress.XtraPrinting.XlsExportOptions.ExportHyperlinks"),
		Description("Gets or sets a value indicating whether hyperlinks should be exported to XLS."),
		XtraSerializableProperty
		]
		public bool ExportHyperlinks {
			get { return exportHyperlinks; }
			set { exportHyperlinks = value; }
		}
		[
		DefaultValue(false),
		TypeConverter(typeof(DevExpress.Utils.Design.BooleanTypeConverter)),
		DXDisplayName(typeof(DevExpress.Utils.ResFinder), "PropertyNamesRes", "DevExpress.XtraPrinting.XlsExportOptions.ShowGridLines"),
		Description("Gets or sets a value indicating whether the grid lines should be visible in the resulting XLS file."),
		XtraSerializableProperty
		]
		public bool ShowGridLines {
			get { return showGridLines; }
			set { showGridLines = value; }
		}
		[
		Localizable(true),
		DefaultValue(DefaultSheetName),
		DXDisplayName(typeof(DevExpress.Utils.ResFinder), "PropertyNamesRes", "DevExpress.XtraPrinting.XlsExportOptions.SheetName"),
		Description("Gets or sets a name of the sheet in the created XLS file, to which a document is exported."), 
		XtraSerializableProperty
		]
		public string SheetName {
			get { return sheetName; }
			// Every assigned name passes through ValidSheetName, so reading the property back may
			// give a different string than the one written.
			set { sheetName = ValidSheetName(value); }
		}
		[
		DefaultValue(false),
		TypeConverter(typeof(DevExpress.Utils.Design.BooleanTypeConverter)),
		DXDisplayName(typeof(DevExpress.Utils.ResFinder), "PropertyNamesRes", "DevExpress.XtraPrinting.XlsExportOptions.Ignore256ColumnsLimit"),
		Description("Gets or sets a value indicating whether to raise an exception when the created XLS file contains more than 256 columns."),
		XtraSerializableProperty
		]
		public bool Ignore256ColumnsLimit {
			get { return ignore256ColumnsLimit; }
			set { ignore256ColumnsLimit = value; }
		}
		[
		DefaultValue(false),
		TypeConverter(typeof(DevExpress.Utils.Design.BooleanTypeConverter)),
		DXDisplayName(typeof(DevExpress.Utils.ResFinder), "PropertyNamesRes", "DevExpress.XtraPrinting.XlsExportOptions.Ignore65536RowsLimit"),
		Description("Gets or sets a value indicating whether to raise an exception when the created XLS file contains more than 65536 rows."),
		XtraSerializableProperty
		]
		public bool Ignore65536RowsLimit {
			get { return ignore65536RowsLimit; }
			set { ignore65536RowsLimit = value; }
		}
		/// <summary>
		/// The parameterless form keeps native formatting on; a constructor that does not set a
		/// field leaves its initializer value, so the sheet name stays Sheet1 and hyperlinks stay
		/// on.
		/// </summary>
		public XlsExportOptions(): this(true) { }
		public XlsExportOptions(bool useNativeFormat) { this.useNativeFormat = useNativeFormat; }
		public XlsExportOptions(bool useNativeFormat, bool showGridLines) {
			this.useNativeFormat = useNativeFormat;
			this.showGridLines = showGridLines;
			// Restates the initializer's value, so hyperlinks are on unless the three- or
			// five-argument form is used.
			this.exportHyperlinks = true;
		}
		public XlsExportOptions(bool useNativeFormat, bool showGridLines, bool exportHyperlinks) {
			this.useNativeFormat = useNativeFormat;
			this.showGridLines = showGridLines;
			this.exportHyperlinks = exportHyperlinks;
		}
		public XlsExportOptions(bool useNativeFormat, bool showGridLines, bool exportHyperlinks, bool ignore256ColumnsLimit, bool ignore65536RowsLimit) {
			this.useNativeFormat = useNativeFormat;
			this.showGridLines = showGridLines;
			this.exportHyperlinks = exportHyperlinks;
			this.ignore256ColumnsLimit = ignore256ColumnsLimit;
			this.ignore65536RowsLimit = ignore65536RowsLimit;
		}
		/// <summary>
		/// Private copy constructor used only by CloneOptions; it passes source to the base
		/// constructor and sets no field of this class itself, so the fields here keep their
		/// initializer values.
		/// </summary>
		XlsExportOptions(XlsExportOptions source) : base(source) { }
		protected internal override ExportOptionsBase CloneOptions() {
			return new XlsExportOptions(this);
		}
		public override void Assign(ExportOptionsBase source) {
			// The cast throws InvalidCastException when source is not an XlsExportOptions; a null
			// source gets through the cast and throws on the first property read.
			XlsExportOptions xlsOptions = (XlsExportOptions)source;
			useNativeFormat = xlsOptions.UseNativeFormat;
			showGridLines = xlsOptions.ShowGridLines;
			exportHyperlinks = xlsOptions.ExportHyperlinks;
			// The sheet name is revalidated rather than copied raw, so this instance keeps the
			// length and character rules too.
			sheetName = ValidSheetName(xlsOptions.SheetName);
			ignore256ColumnsLimit = xlsOptions.Ignore256ColumnsLimit;
			ignore65536RowsLimit = xlsOptions.Ignore65536RowsLimit;
		}
	}
}

#pragma warning disable 618
using System;
using DevExpress.Skins;
using DevExpress.UserSkins;
using DevExpress.XtraPrinting;

namespace DevExpressPrintCheck {
	/// <summary>
	/// Registers the Office skins, cleans a sheet name (the first argument, or an awkward one) the
	/// way an XLS export would, and tells whether the printing library can be loaded.
	/// </summary>
	static class Program {
		static void Main(string[] args) {
			OfficeSkins.Register();
			foreach(SkinCreator skin in SkinManager.Default.Skins)
				Console.WriteLine("skin registered: " + skin.SkinName);
			string sheetName = args.Length > 0 ? args[0] : @"Q1/Q2: [Sales] *Report? for the north\south regions";
			XlsExportOptions options = new XlsExportOptions();
			options.SheetName = sheetName;
			Console.WriteLine("sheet name \"{0}\" becomes \"{1}\"", sheetName, options.SheetName);
			Console.WriteLine("printing available: " + (PrintHelper.IsPrintingAvailable ? "yes" : "no"));
		}
	}
}

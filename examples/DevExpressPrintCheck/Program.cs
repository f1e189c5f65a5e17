#pragma warning disable 618
using System;
using System.Drawing.Printing;
using System.IO;
using DevExpress.Skins;
using DevExpress.UserSkins;
using DevExpress.XtraPrinting;

namespace DevExpressPrintCheck {
	/// <summary>
	/// Registers the Office skins, cleans a sheet name (the first argument, or an awkward one) the
	/// way an XLS export would, tells whether the printing library can be loaded, then prints a small
	/// report on a landscape custom page, exports it to a text file and shows that file.
	/// </summary>
	static class Program {
		/// <summary>
		/// A printable that tells when a print helper starts and ends working on it.
		/// </summary>
		class Report : IPrintableEx {
			public void OnStartActivity() { Console.WriteLine("notification: start"); }
			public void OnEndActivity() { Console.WriteLine("notification: end"); }
		}

		static void Main(string[] args) {
			OfficeSkins.Register();
			foreach(SkinCreator skin in SkinManager.Default.Skins)
				Console.WriteLine("skin registered: " + skin.SkinName);
			string sheetName = args.Length > 0 ? args[0] : @"Q1/Q2: [Sales] *Report? for the north\south regions";
			XlsExportOptions options = new XlsExportOptions();
			options.SheetName = sheetName;
			Console.WriteLine("sheet name \"{0}\" becomes \"{1}\"", sheetName, options.SheetName);
			Console.WriteLine("printing available: " + (PrintHelper.IsPrintingAvailable ? "yes" : "no"));

			PageSettings pageSettings = new PageSettings();
			pageSettings.PaperSize = new PaperSize("Receipt", 300, 600);
			pageSettings.Landscape = true;
			pageSettings.Margins = new Margins(50, 50, 25, 25);
			PrintHelper.SetPageSettings(pageSettings);
			Report report = new Report();
			Console.WriteLine("print: " + (PrintHelper.Print(report) != null ? "sent" : "not sent"));
			string path = Path.Combine(Path.GetTempPath(), "DevExpressPrintCheck.txt");
			PrintHelper.ExportToText(report, path);
			Console.WriteLine("exported to " + path + ":");
			Console.Write(File.ReadAllText(path));
		}
	}
}

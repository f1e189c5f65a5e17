using System;

namespace DevExpress.XtraPrinting {
	/// <summary>
	/// The printing system that the print helpers create by name from the printing library
	/// loaded at run time; that library supplies the implementation.
	/// </summary>
	public abstract class PrintingSystemBase : IPrintingSystem {
		public abstract IDisposable Document { get; }
	}
}

namespace DevExpress.XtraPrinting {
	/// <summary>
	/// A component that the printing library can print, preview or export.
	/// </summary>
	public interface IPrintable {
	}
	/// <summary>
	/// A printable told when a print helper starts and ends working on it.
	/// </summary>
	public interface IPrintableEx : IPrintable {
		void OnStartActivity();
		void OnEndActivity();
	}
	public interface IPrintingSystem {
	}
	public interface ILink {
	}
}

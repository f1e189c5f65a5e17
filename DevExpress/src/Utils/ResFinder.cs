namespace DevExpress.Utils {
	/// <summary>
	/// Locates this assembly's resource files: DXDisplayName reads the file named in its
	/// namespace.
	/// </summary>
	internal class ResFinder {
	}
}

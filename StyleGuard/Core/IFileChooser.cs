namespace PrivoLix.StyleGuard.Core
{
	/// <summary>
	/// File and folder dialogs of the application (AppDelegate in StyleGuard), handed to
	/// StyleGuardSystem.Init. Each returns null when the user cancels.
	/// </summary>
	public interface IFileChooser
	{
		string ChooseFile();

		string ChooseFolder();
	}
}

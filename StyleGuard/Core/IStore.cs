namespace PrivoLix.StyleGuard.Core
{
	/// <summary>
	/// Key/value storage the application hands to StyleGuardSystem.Init (DataStore in StyleGuard).
	/// The core keeps the user's settings and the activation keys in it.
	/// </summary>
	public interface IStore
	{
		/// <summary>Returns null for a key that was never stored.</summary>
		string GetStoredValue(string name);

		void StoreValue(string name, string value);
	}
}

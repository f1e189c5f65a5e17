/*
 * Starts the application. It loads the AppKit, Foundation, ScriptingBridge and WebKit frameworks,
 * initializes the runtime, bootstraps the application, loads MainMenu.nib and runs the event loop.
 */
using Selnebex;
using Selnebex.AppKit;

namespace StyleGuard
{
	/// <summary>
	/// Main class.
	/// </summary>
	class Program
	{
		public Program ()
		{
		}

		/// <summary>
		/// Main method.
		/// </summary>
		/// <param name='args'>
		/// Arguments.
		/// </param>
		private static void Main (string[] args)
		{
			ObjectiveCRuntime.LoadFramework ("AppKit");
			ObjectiveCRuntime.LoadFramework ("Foundation");
			ObjectiveCRuntime.LoadFramework("ScriptingBridge");
			ObjectiveCRuntime.LoadFramework("WebKit");
			// The frameworks are loaded before Initialize so the runtime is set up after they are
			// available.
			ObjectiveCRuntime.Initialize(null);

			NSApplication.Bootstrap ();

			NSApplication.LoadNib("MainMenu.nib");
			// Runs the application's event loop.
			NSApplication.RunApplication();
		}
	}
}

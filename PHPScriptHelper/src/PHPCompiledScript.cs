/*
 * Adapts the script engine's CompiledScript contract to code written on the PHP side. Each
 * override wraps the host's string arguments in a PhpArray and passes them to a matching
 * PHP-prefixed method. The call is bracketed by StartLockMonitoring and EndLockMonitoring, with
 * the end call in a finally block so it runs even when the PHP code throws. Subclasses must
 * implement PHPExecute; the other hooks default to unchecked, enabled and no visibility.
 */
namespace PHPScriptHelper {
	public abstract class PHPCompiledScript : PHPEdit.UserInterface.ScriptEngine.CompiledScript {

		/// <summary>
		/// Execute calls this with the arguments already converted to a PhpArray.
		/// </summary>
		public abstract void PHPExecute(PHP.Core.PhpArray args, PHPEdit.UserInterface.ScriptEngine.ScriptContext context);

		public PHPEdit.UserInterface.IPHPEditUserInterfaceManager UserInterface {
			// Reads the manager from PHPEdit.P on every access instead of storing it.
			get { return PHPEdit.P.UserInterface; }
		}

		public PHPEdit.UserInterface.IPHPEditCommonDialogsManager CommonDialogs {
			get { return PHPEdit.P.UserInterface.CommonDialogs; }
		}

		public override void Execute(string[] args, PHPEdit.UserInterface.ScriptEngine.ScriptContext context)
		{
			PHP.Library.PHPFunctions.StartLockMonitoring();
			try {
				// The cast to System.Array selects the PhpArray constructor overload that takes an
				// array.
				PHPExecute(new PHP.Core.PhpArray((System.Array)args), context);
			}
			finally {
				PHP.Library.PHPFunctions.EndLockMonitoring();
			}
		}

		public override void Check(bool check, string[] args, PHPEdit.UserInterface.ScriptEngine.ScriptContext context)
		{
			PHP.Library.PHPFunctions.StartLockMonitoring();
			try {
				PHPCheck(check, new PHP.Core.PhpArray((System.Array)args), context);
			} finally {
				PHP.Library.PHPFunctions.EndLockMonitoring();
			}
		}

		/// <summary>
		/// Left empty, so a Check request does nothing unless a subclass overrides it.
		/// </summary>
		public virtual void PHPCheck(bool check, PHP.Core.PhpArray args, PHPEdit.UserInterface.ScriptEngine.ScriptContext context)
		{
		}

		public override bool GetChecked(string[] args)
		{
			PHP.Library.PHPFunctions.StartLockMonitoring();
			try {
				return PHPGetChecked(new PHP.Core.PhpArray((System.Array)args));
			} finally {
				PHP.Library.PHPFunctions.EndLockMonitoring();
			}
		}

		public virtual bool PHPGetChecked(PHP.Core.PhpArray args)
		{
			return false;
		}

		public override bool GetEnabled(string[] args, PHPEdit.UserInterface.ScriptEngine.ScriptContext context)
		{
			PHP.Library.PHPFunctions.StartLockMonitoring();
			try {
				return PHPGetEnabled(new PHP.Core.PhpArray((System.Array)args), context);
			} finally {
				PHP.Library.PHPFunctions.EndLockMonitoring();
			}
		}

		public virtual bool PHPGetEnabled(PHP.Core.PhpArray args, PHPEdit.UserInterface.ScriptEngine.ScriptContext context)
		{
			return true;
		}

		public override WaterProof.Controls.Actions.ActionVisibility? GetVisibility(string[] args)
		{
			PHP.Library.PHPFunctions.StartLockMonitoring();
			try {
				return PHPGetVisibility(new PHP.Core.PhpArray((System.Array)args));
			} finally {
				PHP.Library.PHPFunctions.EndLockMonitoring();
			}
		}

		/// <summary>
		/// A null result leaves the action's visibility unspecified.
		/// </summary>
		public virtual WaterProof.Controls.Actions.ActionVisibility? PHPGetVisibility(PHP.Core.PhpArray args)
		{
			return null;
		}

	}
}

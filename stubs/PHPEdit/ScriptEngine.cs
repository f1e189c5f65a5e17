// Plain stand-in for the editor's script engine (PHPEdit.UserInterface.ScriptEngine) and the action
// visibility of WaterProof.Controls.Actions: the base the editor runs its compiled scripts through.
namespace WaterProof.Controls.Actions {
    public enum ActionVisibility {
        Visible,
        Hidden
    }
}

namespace PHPEdit.UserInterface.ScriptEngine {
    /// <summary>
    /// What the editor hands a running script; the editor's state is not part of this stand-in.
    /// </summary>
    public class ScriptContext {
    }

    /// <summary>
    /// A script command of the editor: run, toggled, and asked for its state when the editor shows it.
    /// </summary>
    public abstract class CompiledScript {
        public abstract void Execute(string[] args, ScriptContext context);
        public abstract void Check(bool check, string[] args, ScriptContext context);
        public abstract bool GetChecked(string[] args);
        public abstract bool GetEnabled(string[] args, ScriptContext context);
        public abstract WaterProof.Controls.Actions.ActionVisibility? GetVisibility(string[] args);
    }
}

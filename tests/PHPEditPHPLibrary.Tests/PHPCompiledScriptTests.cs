/*
 * Tests PHPCompiledScript, whose Execute, Check, GetChecked, GetEnabled and GetVisibility pass
 * their string arguments on to the PHP-side overrides as a PhpArray. Script records what reaches
 * it and leaves a lock taken, so the tests can see that the calls release it, even when the PHP
 * side throws. PlainScript overrides only PHPExecute, which shows the defaults of the other
 * members.
 */
using System;
using PHP.Core;
using Dynamic = PHP.Dynamic.PHPEditPHPLibrary;
using PHPEdit.UserInterface.ScriptEngine;
using PHPScriptHelper;
using WaterProof.Controls.Actions;
using Xunit;
using static PHPEditPHPLibrary.Tests.Runtime;

namespace PHPEditPHPLibrary.Tests {
    public class PHPCompiledScriptTests {
        /// <summary>
        /// A script as a PHP class compiles: it records what reaches it and locks the object it is given
        /// without unlocking it.
        /// </summary>
        class Script : PHPCompiledScript {
            /// <summary>
            /// Locked by PHPExecute, PHPCheck and PHPGetChecked with no matching unlock, so its
            /// state shows whether the base class released the locks taken during the call.
            /// </summary>
            public readonly object Locked = new object();
            public PhpArray Args;
            public ScriptContext Context;
            public bool Checked;
            /// <summary>
            /// When set, PHPExecute throws after it has already taken the lock.
            /// </summary>
            public bool Throw;

            public override void PHPExecute(PhpArray args, ScriptContext context) {
                Args = args;
                Context = context;
                Call(Dynamic.@lock, Locked);
                if (Throw)
                    throw new InvalidOperationException();
            }

            public override void PHPCheck(bool check, PhpArray args, ScriptContext context) {
                Call(Dynamic.@lock, Locked);
                // Checked is set only when the check flag is true and the first argument is
                // "bold".
                Checked = check && (string)args[0] == "bold";
            }

            public override bool PHPGetChecked(PhpArray args) {
                Call(Dynamic.@lock, Locked);
                return Checked;
            }

            public override bool PHPGetEnabled(PhpArray args, ScriptContext context) {
                // Enabled only for exactly one argument.
                return args.Count == 1;
            }

            public override ActionVisibility? PHPGetVisibility(PhpArray args) {
                return (string)args[0] == "bold" ? ActionVisibility.Visible : ActionVisibility.Hidden;
            }
        }

        class PlainScript : PHPCompiledScript {
            public override void PHPExecute(PhpArray args, ScriptContext context) {
            }
        }

        [Fact]
        public void ExecuteRunsThePHPSideAndReleasesItsLocks() {
            Script script = new Script();
            ScriptContext context = new ScriptContext();
            script.Execute(new[] { "a", "b" }, context);
            // The string array arrives as a PhpArray of the same length, and the context is passed
            // through as the same object.
            Assert.Equal(2, script.Args.Count);
            Assert.Equal("b", script.Args[1]);
            Assert.Same(context, script.Context);
            // Script locked Locked on this thread, so it is free for another thread only if
            // Execute released it.
            Assert.True(IsFree(script.Locked));

            script.Throw = true;
            // The exception reaches the caller, and the lock is still released.
            Assert.Throws<InvalidOperationException>(() => script.Execute(new string[0], context));
            Assert.True(IsFree(script.Locked));
        }

        [Fact]
        public void StateQueriesReachThePHPSide() {
            Script script = new Script();
            string[] bold = { "bold" };
            script.Check(true, bold, new ScriptContext());
            Assert.True(script.GetChecked(bold));
            // Both Check and GetChecked took the lock, and neither of them left it held.
            Assert.True(IsFree(script.Locked));
            Assert.True(script.GetEnabled(bold, new ScriptContext()));
            // Two arguments make PHPGetEnabled return false.
            Assert.False(script.GetEnabled(new[] { "bold", "x" }, new ScriptContext()));
            Assert.Equal(ActionVisibility.Visible, script.GetVisibility(bold));
            Assert.Equal(ActionVisibility.Hidden, script.GetVisibility(new[] { "x" }));
        }

        [Fact]
        public void WithoutOverridesACommandIsEnabledUncheckedAndLeavesVisibilityToTheEditor() {
            PlainScript script = new PlainScript();
            script.Check(true, new string[0], new ScriptContext());
            Assert.False(script.GetChecked(new string[0]));
            Assert.True(script.GetEnabled(new string[0], new ScriptContext()));
            // A null visibility, as opposed to Visible or Hidden, leaves the decision to the
            // caller.
            Assert.Null(script.GetVisibility(new string[0]));
        }
    }
}

// Stands in for PHP.Core.PhpStack of the PHP runtime: the stack through which the runtime passes the
// arguments of a call to a library function's entry point, one frame per call.
using System;
using System.Collections.Generic;

namespace PHP.Core {
    /// <summary>
    /// Argument frames of the calls in progress; the entry point reads the top frame and removes it.
    /// </summary>
    public sealed class PhpStack {
        readonly Stack<object[]> frames = new Stack<object[]>();

        /// <summary>
        /// Pushes the arguments of one call, as the runtime does before it calls an entry point.
        /// </summary>
        public void AddFrame(params object[] args) {
            frames.Push(args ?? new object[0]);
        }

        /// <summary>
        /// Number of arguments in the top frame.
        /// </summary>
        public int ArgCount {
            get { return frames.Count == 0 ? 0 : frames.Peek().Length; }
        }

        /// <summary>
        /// Value of the argument at the 1-based index of the top frame; a reference yields the value it holds.
        /// </summary>
        public object PeekValueUnchecked(int i) {
            return PhpVariable.Unwrap(frames.Peek()[i - 1]);
        }

        /// <summary>
        /// Drops the top frame once its arguments are read.
        /// </summary>
        public void RemoveFrame() {
            frames.Pop();
        }
    }
}

// Stands in for PHP.Core.PhpException of the PHP runtime: reports a script error as a PHP warning and lets
// the call go on, as PHP does for a wrong parameter count.
using System;

namespace PHP.Core {
    public static class PhpException {
        /// <summary>
        /// Receives the message of each reported error; with no handler the warning goes to standard error.
        /// </summary>
        public static event Action<string> ErrorReported;

        /// <summary>
        /// Reports a call to <paramref name="functionName"/> (a method of <paramref name="className"/> when
        /// that is not null) with a number of arguments it does not take.
        /// </summary>
        public static void InvalidArgumentCount(string className, string functionName) {
            Report(string.Format("Wrong parameter count for {0}{1}()",
                className == null ? "" : className + "::", functionName));
        }

        static void Report(string message) {
            Action<string> handler = ErrorReported;
            if (handler != null)
                handler(message);
            else
                Console.Error.WriteLine("Warning: " + message);
        }
    }
}

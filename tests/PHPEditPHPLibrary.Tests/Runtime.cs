/*
 * Helpers shared by the PHPEditPHPLibrary tests. Call pushes the arguments the way the PHP runtime
 * passes them and checks that the entry point consumed them. The other helpers probe a lock by
 * trying it on a fresh thread and releasing it at once, so the probe leaves the state as it found
 * it.
 */
using System;
using System.Threading;
using PHP.Core;
using Xunit;

namespace PHPEditPHPLibrary.Tests {
    /// <summary>
    /// Calls the PHPEditPHPLibrary.Dynamic entry points as the PHP runtime does, and looks at locks from another thread.
    /// </summary>
    static class Runtime {
        public static object Call(Func<object, PhpStack, object> entryPoint, params object[] args) {
            PhpStack stack = new PhpStack();
            // The arguments form one frame. The entry point is invoked with null as its instance,
            // and the ArgCount assertion checks that it consumed the whole frame.
            stack.AddFrame(args);
            object result = entryPoint(null, stack);
            Assert.Equal(0, stack.ArgCount);
            return result;
        }

        public static bool OnOtherThread(Func<bool> test) {
            bool result = false;
            Exception error = null;
            // A new thread is used for each probe, because the test thread could enter a Monitor
            // it already owns. Any exception is captured and rethrown, wrapped, on the calling
            // thread after Join.
            Thread thread = new Thread(() => {
                try {
                    result = test();
                } catch (Exception e) {
                    error = e;
                }
            });
            thread.Start();
            thread.Join();
            if (error != null)
                throw new Exception("Failed on another thread.", error);
            return result;
        }

        /// <summary>
        /// Whether another thread could take the lock now (it releases it at once).
        /// </summary>
        static bool IsFreeFor(Func<bool> tryEnter, Action exit) {
            return OnOtherThread(() => {
                // A failed try means some other thread holds the lock. On success the lock is
                // released before returning, so the probe changes nothing.
                if (!tryEnter())
                    return false;
                exit();
                return true;
            });
        }

        public static bool IsFree(object syncRoot) {
            return IsFreeFor(() => Monitor.TryEnter(syncRoot), () => Monitor.Exit(syncRoot));
        }

        public static bool CanRead(WaterProof.Tools.IReaderAccess obj) {
            // BeginRead and BeginWrite are called with 0, and a false return counts as not free.
            return IsFreeFor(() => obj.BeginRead(0), obj.EndRead);
        }

        public static bool CanWrite(WaterProof.Tools.IReaderWriterAccess obj) {
            return IsFreeFor(() => obj.BeginWrite(0), obj.EndWrite);
        }
    }
}

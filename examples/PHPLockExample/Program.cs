/*
 * Main runs the calls in a fixed order: lock, a try from a second thread while the lock is held,
 * unlock, the same try again, then the read and write pairs, and last an unlock with an extra
 * argument once warnings are printed.
 */
using System;
using System.Threading;
using PHP.Core;
using WaterProof.Tools;
using Library = PHP.Dynamic.PHPEditPHPLibrary;

// Does the PHP runtime's part for a script that locks an editor object: pushes each call's arguments on
// the thread's PhpStack and calls the entry point of the "phpedit" library's function.
static class Program {
    /// <summary>
    /// One stack per thread, made on first use in Call, since the other thread starts with null
    /// here.
    /// </summary>
    [ThreadStatic]
    static PhpStack stack;

    static object Call(string function, Func<object, PhpStack, object> entryPoint, params object[] args) {
        if (stack == null)
            stack = new PhpStack();
        stack.AddFrame(args);
        object result = entryPoint(null, stack);
        Console.WriteLine("{0}{1}({2}) returned {3}", Thread.CurrentThread.Name, function,
            string.Join(", ", Array.ConvertAll(args, a => a is LockableObject ? "$document" : a is string ? "\"" + a + "\"" : a)), result ?? "null");
        return result;
    }

    static void TryFromOtherThread(LockableObject document) {
        Thread other = new Thread(() => {
            // true.Equals counts a null or non-boolean result as failure, so unlock runs only
            // after a lock that returned true.
            if (true.Equals(Call("lock", Library.@lock, document, 100)))
                Call("unlock", Library.unlock, document);
        });
        other.Name = "  other thread: ";
        other.Start();
        // Join keeps the other thread's lines between the main thread's.
        other.Join();
    }

    static void Main() {
        PhpLibraryDescriptor library = PhpLibraryDescriptor.Load(typeof(PHP.Library.PHPFunctions).Assembly);
        Console.WriteLine("loaded the PHP library \"{0}\"", library.LibraryAttribute.Name);
        LockableObject document = new LockableObject();

        Call("lock", Library.@lock, document);
        TryFromOtherThread(document);
        Call("unlock", Library.unlock, document);
        TryFromOtherThread(document);

        Call("lock_read", Library.lock_read, document, "250");
        Call("unlock_read", Library.unlock_read, document);
        Call("lock_write", Library.lock_write, document);
        Call("unlock_write", Library.unlock_write, document);

        // Attached just before the last call, so only that call's reports are printed.
        PhpException.ErrorReported += message => Console.WriteLine("warning: " + message);
        Call("unlock", Library.unlock, document, 1);
    }
}

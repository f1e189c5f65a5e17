using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Selnebex.Native.ICalls;
using Selnebex.Native.LibFfi;

namespace Selnebex.Native.Implementations;

/// <summary>
/// P/Invoke facade over Objective-C frameworks.
/// </summary>
internal static class Selnebex
{
    /// <summary>
    /// Loads the specified Objective-C framework.
    /// </summary>
    /// <param name="framework">The framework to load.</param>
    /// <returns>The handle of the Objective-C framework binary.</returns>
    internal static IntPtr LoadFramework(string framework)
    {
        var handle = IntPtr.Zero;

        if (Logger.DebugEnabled)
        {
            Logger.Debug("General", $"Loading framework '{framework}'");
        }

        // A stand-in is a managed assembly: loading it is enough for Initialize to define its
        // classes, and it has no native handle.
        if (NativeMethods.IsStandIn(framework))
        {
            LoadStandIn(framework);
            return handle;
        }

        // On macOS the framework name is used both as the bundle directory and as the binary inside
        // it, so "Foundation" resolves to /System/Library/Frameworks/Foundation.framework/Foundation;
        // on Linux Foundation and AppKit resolve to GNUstep Base and GUI.
        var path = NativeMethods.GetFrameworkPath(framework);
        // Any load failure is logged and swallowed; callers must treat a zero handle as "not
        // loaded" rather than expect an exception.
        try
        {
            handle = NativeLibrary.Load(path);
        }
        catch (Exception e)
        {
            if (Logger.WarningEnabled)
            {
                Logger.Warn("General", $"Failed to load '{framework}' framework\n{e}");
            }
        }

        return handle;
    }

    /// <summary>
    /// Get a symbol exported in the specified Objective-C framework.
    /// </summary>
    /// <param name="framework">The framework to search in.</param>
    /// <param name="name">The symbol to search.</param>
    /// <returns>The pointer of the symbol.</returns>
    internal static IntPtr GetSymbol(string framework, string name)
    {
        var pointer = IntPtr.Zero;

        if (Logger.DebugEnabled)
        {
            Logger.Debug("General", $"Loading symbol '{name}' in framework '{framework}'");
        }

        // A stand-in exports a symbol as a public static IntPtr field of that name holding the
        // symbol's address, as a native export would.
        if (NativeMethods.IsStandIn(framework))
        {
            var field = LoadStandIn(framework)?.GetExportedTypes()
                .Select(t => t.GetField(name, BindingFlags.Public | BindingFlags.Static))
                .FirstOrDefault(f => f?.FieldType == typeof(IntPtr));
            return field is null ? pointer : (IntPtr)field.GetValue(null)!;
        }

        // A zero handle skips the lookup entirely, so a missing framework yields a zero pointer,
        // not an exception.
        var handle = LoadFramework(framework);
        if (handle != IntPtr.Zero)
        {
            pointer = NativeLibrary.GetExport(handle, name);
            // The handle is freed right after the lookup; the returned pointer stays usable only
            // while the framework remains loaded by some other reference.
            NativeLibrary.Free(handle);
        }

        return pointer;
    }

    /// <summary>
    /// The assembly standing in for the framework, from the program's dependencies; null, logged,
    /// when the program has none.
    /// </summary>
    private static Assembly LoadStandIn(string framework)
    {
        try
        {
            return Assembly.Load(framework);
        }
        catch (Exception e)
        {
            if (Logger.WarningEnabled)
            {
                Logger.Warn("General", $"Failed to load '{framework}' framework\n{e}");
            }

            return null;
        }
    }
}

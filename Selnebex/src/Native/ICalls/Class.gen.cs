using System;
using System.Collections.Concurrent;

namespace Selnebex.Native.ICalls;

internal static class Class
{
    /// <summary>
    ///     Return the class corresponding to the given class name.
    /// </summary>
    /// <param name="className">Name of the native Objective-C class</param>
    /// <returns>The class, or null if no such class is registered</returns>
    internal static global::Selnebex.Class GetString(string className)
    {
        // The string is built only when info logging is on, to avoid the concatenation cost
        // otherwise.
        if (Logger.InfoEnabled)
        {
            Logger.Info(LoggerDomains.INSTANCES, "Class.GetString(" + className + ")");
        }

        var p = NativeMethods.objc_lookUpClass(className);
        // An unknown class name yields null rather than a wrapper around a zero pointer.
        return p != IntPtr.Zero ? GetIntPtr(p) : default;
    }


    /// <summary>
    /// Strict mode makes the cache return or create a wrapper of exactly the Class type for this
    /// pointer.
    /// </summary>
    internal static global::Selnebex.Class GetIntPtr(IntPtr value)
    {
        if (Logger.InfoEnabled)
        {
            Logger.Info(LoggerDomains.INSTANCES, $"Class.GetIntPtr({value})");
        }

        return (global::Selnebex.Class)ObjectiveCRuntime.GetInstanceInternal(typeof(global::Selnebex.Class), value, global::Selnebex.ObjectiveCRuntime.RetrievalMode.Strict);
    }

    /// <summary>
    /// Returns null when the runtime gives no name pointer.
    /// </summary>
    internal static string? GetName(IntPtr value)
    {
        var ptr = NativeMethods.class_getName(value);
        if (ptr != IntPtr.Zero)
        {
            return NativeMethods.PointerToStringAnsi(ptr);
        }
        else
        {
            return default;
        }
    }

    internal static global::Selnebex.Class? GetSuperClass(IntPtr value)
    {
        if (Logger.InfoEnabled)
        {
            Logger.Info(LoggerDomains.INSTANCES, $"Class.GetSuperClass({value})");
        }

        var p = NativeMethods.class_getSuperclass(value);
        // A root class has no superclass, so null is returned.
        return p == IntPtr.Zero ? default : GetIntPtr(p);
    }

    /// <summary>
    ///     Return true if the class with the given name has a mapped managed counterpart.
    /// </summary>
    /// <param name="className">Requested native Objective-C class name</param>
    internal static bool IsMapped(string? className)
    {
        if (Logger.InfoEnabled)
        {
            Logger.Info(LoggerDomains.INSTANCES, "Class.IsMapped(\"" + (className ?? "N/A") + "\")");
        }

        // A null name counts as unmapped without asking the runtime.
        if (className is null)
        {
            return false;
        }

        var p = NativeMethods.objc_lookUpClass(className);
        // Mapped means the class exists natively and the instance cache already holds a managed
        // object for its pointer.
        return p != IntPtr.Zero && Implementations.Cache.LookupInstance(p) is not null;
    }
}

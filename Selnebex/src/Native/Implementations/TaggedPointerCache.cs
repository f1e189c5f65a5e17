/*
 * Maps native pointers to managed wrappers held only through weak references, so a mapping never
 * keeps a wrapper alive. Dead entries leave in two ways: LookupInstance drops one it finds
 * collected, and writes through MapInstance count down to a full prune. IsTaggedPointer compares
 * pointers against a mask read once from libobjc when the type initializes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;

namespace Selnebex.Native.Implementations;

internal static class TaggedPointerCache
{
    private const int MinimumWritesBetweenCleanupChecks = 256;

    private static readonly nuint _taggedPointerMask = ReadTaggedPointerMask();

    private static readonly ConcurrentDictionary<nint, WeakReference<IManagedWrapper>> _instances = new ConcurrentDictionary<nint, WeakReference<IManagedWrapper>>();

    private static readonly object _cleanupLock = new object();

    /// <summary>
    /// Shared countdown that each write decrements and each prune resets; it can go below zero
    /// while a prune runs.
    /// </summary>
    private static int _writesUntilCleanupCheck = MinimumWritesBetweenCleanupChecks;

    internal static int Count => _instances.Count;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static bool IsTaggedPointer(nint ptr)
    {
        // Every bit of the mask must be set in ptr, not just one. A mask of 0 means no pointer
        // counts as tagged.
        return _taggedPointerMask != 0 && (ptr & (nint)_taggedPointerMask) == (nint)_taggedPointerMask;
    }

    private static nuint ReadTaggedPointerMask()
    {
        // If libobjc does not export the symbol, the mask stays 0.
        if (!NativeLibrary.TryGetExport(NativeMethods.PointerToLibObjC.Value, "objc_debug_taggedpointer_mask", out var symbol))
        {
            return 0;
        }

        return (nuint)System.Runtime.InteropServices.Marshal.ReadIntPtr(symbol);
    }

    internal static void MapInstance(nint ptr, IManagedWrapper wrapper)
    {
        _instances[ptr] = new WeakReference<IManagedWrapper>(wrapper);
        CleanupIfNeeded();
    }

    internal static IManagedWrapper LookupInstance(nint ptr)
    {
        if (!_instances.TryGetValue(ptr, out var entry))
        {
            return null;
        }

        if (entry.TryGetTarget(out var wrapper))
        {
            return wrapper;
        }

        RemoveCollectedEntry(ptr, entry);
        return null;
    }

    private static void CleanupIfNeeded()
    {
        if (Interlocked.Decrement(ref _writesUntilCleanupCheck) > 0)
        {
            return;
        }

        // Only one thread prunes at a time; other threads skip instead of waiting.
        if (!Monitor.TryEnter(_cleanupLock))
        {
            return;
        }

        try
        {
            // Another thread may already have pruned and reset the counter.
            if (Volatile.Read(ref _writesUntilCleanupCheck) > 0)
            {
                return;
            }

            PruneCollectedWrappers();
            // The next check waits for at least 256 writes, or one write per remaining entry: 1000
            // entries after a prune mean 1000 more writes.
            Volatile.Write(ref _writesUntilCleanupCheck, Math.Max(MinimumWritesBetweenCleanupChecks, _instances.Count));
        }
        finally
        {
            Monitor.Exit(_cleanupLock);
        }
    }

    private static void PruneCollectedWrappers()
    {
        foreach (var entry in _instances)
        {
            if (!entry.Value.TryGetTarget(out _))
            {
                RemoveCollectedEntry(entry.Key, entry.Value);
            }
        }
    }

    private static void RemoveCollectedEntry(nint ptr, WeakReference<IManagedWrapper> entry)
    {
        // An entry is removed only if the key still maps to this same WeakReference, so an entry
        // replaced by a concurrent MapInstance survives.
        _instances.TryRemove(new KeyValuePair<nint, WeakReference<IManagedWrapper>>(ptr, entry));
    }
}

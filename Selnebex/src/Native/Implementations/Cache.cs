/*
 * Keeps the process-wide concurrent tables the native bridge fills as it works. They map
 * Objective-C object pointers to GCHandles on their managed wrappers, CLR types to wrapper types
 * and wrapper constructors, and prepared native calls keyed by return type, selector and argument
 * runtime types. They also hold per-type marshalling descriptors, class attributes and underlying
 * types. Each Map method overwrites any earlier entry for its key, and the non-instance Lookup
 * methods return null when the key is absent. Instance entries hold normal GCHandles, so a wrapper
 * stays alive until RemoveInstance, or a later MapInstance for the same pointer, frees its handle.
 */
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Selnebex.Native.ICalls.Runtime;

namespace Selnebex.Native.Implementations;

internal static class Cache
{
    private static ConcurrentDictionary<nint, nint> _instances = new (); // ObjectiveC Pointers -> Handle on Wrapper
    private static readonly object _instanceHandleLock = new(); // Orders handle reads in lookups against handle frees
    private static ConcurrentDictionary<Type, Type> _wrappers = new (); // CLR Type -> CLR Type of the wrapper class
    private static ConcurrentDictionary<Type, ConstructorInfo> _constructors = new (); // CLR Type of the wrapper type -> Constructor of the wrapper
    /// <summary>
    /// Prepared calls. Two sends of the same selector whose arguments have different runtime types
    /// get separate entries.
    /// </summary>
    private static readonly ConcurrentDictionary<CallDescriptor, SelnebexNativeCall> _calls = new();
    /// <summary>
    /// Cleared by DestroyDescriptors and refilled through Marshal.CreateDefaultDescriptors and
    /// Marshal.GetDescriptor.
    /// </summary>
    private static readonly ConcurrentDictionary<Type, SelnebexTypeDescriptor> _descriptors = new();
    private static readonly ConcurrentDictionary<Type, ObjectiveCClassAttribute> _objcClassAttributes = new();
    private static readonly ConcurrentDictionary<Type, Type> _underlyingType = new();

    /// <summary>
    /// Key for _calls. The generated record equality would compare ParameterTypes with
    /// ImmutableArray's own Equals, which compares the underlying array reference, so keys built on
    /// separate calls would never match. The two overrides below compare and hash the types element
    /// by element instead.
    /// </summary>
    private readonly record struct CallDescriptor(
        Type ReturnType,
        nint Selector,
        ImmutableArray<Type> ParameterTypes
    )
    {
        public bool Equals(CallDescriptor other)
        {
            if (ReturnType != other.ReturnType)
            {
                return false;
            }
            if (Selector != other.Selector)
            {
                return false;
            }
            // The lengths are compared before the loop so indexing the other array stays in range.
            // A null entry, which comes from a null argument, equals only another null.
            var length = ParameterTypes.Length;
            if (length != other.ParameterTypes.Length)
            {
                return false;
            }
            for (var i = 0; i < length; i++)
            {
                if (ParameterTypes[i] != other.ParameterTypes[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Mixes the same fields in the same order that Equals compares, so keys that are equal
        /// also hash equal.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(ReturnType);
            hash.Add(Selector);
            foreach (var parameterType in ParameterTypes)
            {
                hash.Add(parameterType);
            }
            return hash.ToHashCode();
        }
    }

    internal static void CreateCaches()
    {
        // Nothing at the moment.
    }

    internal static void DestroyCaches()
    {
    }

    internal static void MapInstance(nint ptr, IManagedWrapper wrapper)
    {
        if (Logger.DebugEnabled)
            Logger.Debug("Instances", $"Map Instance {ptr}");
        
        // Tagged pointers cannot be GCHandles — store in the direct-mapped cache instead.
        if (TaggedPointerCache.IsTaggedPointer(ptr))
        {
            TaggedPointerCache.MapInstance(ptr, wrapper);
            return;
        }
        
        // A normal handle keeps the wrapper reachable no matter what managed references exist,
        // until DestroyInstance frees it.
        var gcHandle = GCHandle.Alloc(wrapper, GCHandleType.Normal);
        var gcHandlePtr = GCHandle.ToIntPtr(gcHandle);
        nint existingGcHandlePtr = IntPtr.Zero;
        // The updater runs only when ptr is already mapped, and it records the handle it
        // displaces. For a new key existingGcHandlePtr stays zero and nothing is freed.
        _instances.AddOrUpdate(ptr, gcHandlePtr, (_, oldGcHandlePtr) =>
        {
            existingGcHandlePtr = oldGcHandlePtr;
            return gcHandlePtr;
        });
        // The old handle is freed only after the new one is stored, and under the lock a lookup
        // holds while it reads a handle, so a concurrent lookup never sees a freed handle.
        if (existingGcHandlePtr != IntPtr.Zero)
        {
            DestroyInstance(existingGcHandlePtr);
        }
    }

    internal static IManagedWrapper LookupInstance(nint ptr)
    {
        if (Logger.DebugEnabled)
            Logger.Debug("Instances", $"Look up instance for {ptr}");
        
        // Tagged pointers use the direct-mapped transient cache — no dictionary lookup.
        if (TaggedPointerCache.IsTaggedPointer(ptr))
        {
            return TaggedPointerCache.LookupInstance(ptr);
        }
        
        // The lock is held across both TryGetValue and the read of Target. DestroyInstance takes
        // the same lock, so it cannot free the handle between those two steps.
        lock (_instanceHandleLock)
        {
            if (_instances.TryGetValue(ptr, out var gcHandlePtr))
            {
                var gcHandle = GCHandle.FromIntPtr(gcHandlePtr);
                return (IManagedWrapper)gcHandle.Target!;
            }
        }
        // No wrapper is mapped for ptr, for example after RemoveInstance has run for it.
        return null;
    }

    private static void DestroyInstance(nint gcHandlePtr)
    {
        // Zero means there is no handle to free. The IsAllocated check below skips a handle that
        // is already free.
        if (gcHandlePtr == IntPtr.Zero)
        {
            return;
        }
        lock (_instanceHandleLock)
        {
            var gcHandle = GCHandle.FromIntPtr(gcHandlePtr);
            if (gcHandle.IsAllocated)
            {
                gcHandle.Free();
            }
        }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining | MethodImplOptions.AggressiveOptimization)]
    internal static void RemoveInstance(nint ptr)
    {
        // Tagged pointers never enter _instances, so for them TryRemove finds nothing and this
        // does nothing. The entry is removed before its handle is freed, so a new lookup misses it
        // rather than reading a freed handle.
        if (_instances.TryRemove(ptr, out var gcHandlePtr))
        {
            if (Logger.DebugEnabled)
                Logger.Debug("Instances", $"Removed instance for {ptr}");
            DestroyInstance(gcHandlePtr);
        }
    }

    internal static void MapWrapper(Type type, Type wrapperType)
    {
        _wrappers[type] = wrapperType;
    }

    internal static Type LookupWrapper(Type type)
    {
        return _wrappers.GetValueOrDefault(type);
    }

    internal static void MapConstructor(Type wrapperType, ConstructorInfo method)
    {
        _constructors[wrapperType] = method;
    }

    internal static ConstructorInfo LookupConstructor(Type wrapperType)
    {
        return _constructors.GetValueOrDefault(wrapperType);
    }

    internal static void MapCall(Type returnType, nint selector, object[] parameters, SelnebexNativeCall call)
    {
        // The key uses the runtime types of the argument values, so MapCall and LookupCall must
        // receive arguments whose runtime types match. A null argument adds a null type to the
        // key.
        var paramTypes = GetParameterTypes(parameters).ToImmutableArray();

        var key = new CallDescriptor(returnType, selector, paramTypes);
        _calls[key] = call;
    }

    internal static SelnebexNativeCall? LookupCall(Type returnType, nint selector, object[] parameters)
    {
        var paramTypes = GetParameterTypes(parameters).ToImmutableArray();

        var key = new CallDescriptor(returnType, selector, paramTypes);
        return _calls.TryGetValue(key, out var call) ? call : null;
    }

    internal static void MapDescriptor(Type type, SelnebexTypeDescriptor descriptor)
    {
        _descriptors[type] = descriptor;
    }

    internal static SelnebexTypeDescriptor? LookupDescriptor(Type type)
    {
        return _descriptors.TryGetValue(type, out var descriptor) ? descriptor : null;
    }

    internal static void MapObjCClassAttribute(Type type, ObjectiveCClassAttribute objcClassAttribute)
    {
        _objcClassAttributes[type] = objcClassAttribute;
    }

    internal static ObjectiveCClassAttribute LookupObjCClassAttribute(Type type)
    {
        return _objcClassAttributes.GetValueOrDefault(type);
    }

    internal static void MapUnderlyingType(Type type, Type underlyingType)
    {
        _underlyingType[type] = underlyingType;
    }

    internal static Type LookupUnderlyingType(Type type)
    {
        return _underlyingType.GetValueOrDefault(type);
    }

    internal static void DestroyDescriptors()
    {
        // Only descriptors are dropped; the instance, wrapper, constructor, call, attribute and
        // underlying-type tables keep their entries.
        _descriptors.Clear();
    }

    private static IEnumerable<Type> GetParameterTypes(object[] parameters)
    {
        foreach (var obj in parameters)
        {
            // A null argument yields a null type rather than throwing.
            yield return obj?.GetType();
        }
    }
    
    internal static string GetStats()
    {
        // The instance count adds the tagged-pointer entries to the GCHandle-backed ones.
        return $"Instances: {(_instances.Count + Implementations.TaggedPointerCache.Count).ToString()}\n" +
               $"Wrappers: {_wrappers.Count.ToString()}\n" +
               $"Constructors: {_constructors.Count.ToString()}\n" +
               $"Calls: {_calls.Count.ToString()}\n" +
               $"Descriptors: {_descriptors.Count.ToString()}\n" +
               $"ObjCClassAttributes: {_objcClassAttributes.Count.ToString()}\n" +
               $"UnderlyingTypes: {_underlyingType.Count.ToString()}";
    }
}

using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using Selnebex.Generators;
using RetrievalMode = Selnebex.ObjectiveCRuntime.RetrievalMode;

namespace Selnebex.Native.ICalls;

internal static class ObjectiveCRuntime
{
    /// <summary>
    /// The call interface matches objc_msgSend(self, _cmd, cls) returning a signed byte, as
    /// isKindOfClass: returns BOOL.
    /// </summary>
    static readonly Lazy<LibFfi.CallInterface> _callInterfaceForIsKindOfClass = new(() =>
    {
        return new(LibFfi.Abi.Default, LibFfi.FfiType.SInt8, [
            LibFfi.FfiType.Pointer, LibFfi.FfiType.Pointer, LibFfi.FfiType.Pointer
        ]);
    });

    static readonly Lazy<nint> _isKindOfClassSelector = new(() =>
    {
        return NativeMethods.sel_registerName("isKindOfClass:");
    });

    internal static void BootstrapInternal()
    {
        if (Logger.InfoEnabled)
        {
            Logger.Info(LoggerDomains.GENERAL, "Bootstrapping the bridge...");
        }

        // Descriptors are created before the caches, and the caches are destroyed before the
        // descriptors, in reverse order.
        Implementations.Marshal.CreateDefaultDescriptors();
        Implementations.Cache.CreateCaches();
    }

    internal static void CleanUpInternal()
    {
        if (Logger.InfoEnabled)
        {
            Logger.Info(LoggerDomains.GENERAL, "Cleaning up the bridge...");
        }

        Implementations.Cache.DestroyCaches();
        Implementations.Marshal.DestroyDescriptors();
    }

    internal static IManagedWrapper GetInstanceInternal(Type type, IntPtr ptr, RetrievalMode mode)
    {
        // A zero pointer always maps to null, never to a wrapper.
        if (ptr == IntPtr.Zero)
        {
            return null;
        }

        // Before all
        var item = Implementations.Cache.LookupInstance(ptr);

        // Is an instance already exist for this native pointer ?
        if (item is not null)
        {
            if (Logger.DebugEnabled)
            {
                Logger.Debug(LoggerDomains.INSTANCES, $"ObjectiveCRuntime.GetInstanceInternal - Found instance for {ptr}");
            }

            var itemType = item.GetType();

            // A cached wrapper is reused whenever its type satisfies the request, including a
            // subclass.
            if (type.IsAssignableFrom(itemType))
            {
                return item;
            }
            else
            {
                // Clearing the item means a new wrapper is built below unless FailSafe returns
                // early.
                item = null;
                if (mode != RetrievalMode.Override)
                {
                    if (Logger.InfoEnabled)
                    {
                        Logger.Info(LoggerDomains.INSTANCES, $"Requested {type.Name} but found {itemType.Name} for {ptr}");
                    }

                    // Conflict arises here: 'des objets du type inconnu?
                    // donc on passe par isKindOf:
                    var isA = global::Selnebex.Class.GetAttributeName(type);
                    // Asks the native object itself whether it belongs to the requested class,
                    // since the cached managed type may be less specific.
                    var isAClass = NativeMethods.objc_lookUpClass(isA);
                    _callInterfaceForIsKindOfClass.Value
                        .Invoke<bool>(NativeMethods.PointerToObjCMsgSend.Value,
                        out var isAKind,
                        [ptr, _isKindOfClassSelector.Value, isAClass]);
                    // In Strict mode a failed check only logs a warning and a new wrapper still
                    // replaces the cached one.
                    if (!isAKind)
                    {
                        // Conflict persits
                        if (mode == RetrievalMode.FailSafe)
                        {
                            // We are looking for object with a specific type, we will not replace it
                            return null;
                        }
                        else if (Logger.WarningEnabled)
                        {
                            Logger.Warn(LoggerDomains.INSTANCES, $"Incompatible classes: requested {type.Name} but found {itemType.Name} for {ptr}");
                        }
                    }
                }
            }
        }


        if (Logger.DebugEnabled)
        {
            Logger.Debug(LoggerDomains.INSTANCES, $"ObjectiveCRuntime.GetInstanceInternal - Creating new instance for {ptr} of requested type {type.Name}");
        }

        // No cache, so let's create some .NET wrapper for this native pointer
        var targetType = type;

        // A native pointer can implement only one Objective-C class (not multiple inheritance in ObjC),
        // and it may implement multiple Protocols (multiple inheritance/interface).
        if (type.IsInterface)
        {
            // If one were requests for an protocol interface, we look up for a registered wrapper

            targetType = Implementations.Cache.LookupWrapper(type);
            // Generated wrappers are cached per interface so each is generated only once.
            if (targetType is null)
            {
                // If we didn't find a registered subclass, we generate one on the fly
                targetType = global::Selnebex.ObjectiveCRuntime.GenerateWrapper(type);
                Implementations.Cache.MapWrapper(type, targetType);
            }
        }

        // The constructor is looked up once per type and cached, because reflection lookup is
        // costly on every call.
        var constructor = Implementations.Cache.LookupConstructor(targetType);
        if (constructor is null)
        {
            constructor = SupportDotNet.GetWrapperConstructor(targetType);
            Implementations.Cache.MapConstructor(targetType, constructor);
        }

        item = (IManagedWrapper)constructor.Invoke(new Object[] { ptr });
        return item;
    }
}

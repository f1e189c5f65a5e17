/*
 * Creates one descriptor for each requested managed wrapper type of Objective-C objects (encoding
 * "@"), each pointer-sized with the libffi pointer type. Type holds the requested type, so
 * MarshalFromNative asks ObjectiveCRuntime for an instance of exactly that type in Strict mode.
 * MarshalToNative and InvokeCall move only raw pointers.
 */
using System;
using Selnebex.Native.ICalls;
using Selnebex.Native.LibFfi;

namespace Selnebex.Native.Implementations.Descriptors;

internal class SelnebexIdDescriptor
{
    /// <summary>
    /// type must not be null, because its Name is read before any check.
    /// </summary>
    internal static SelnebexTypeDescriptor Create(Type type)
    {
        var name = type.Name;
        if (Logger.DebugEnabled)
        {
            Logger.Debug("Marshalling", $"{nameof(SelnebexIdDescriptor)}.Create({name})");
        }

        var d = new SelnebexTypeDescriptor
        {
            Type = type,
            MarshalFromNative = MarshalFromNative,
            MarshalToNative = MarshalToNative,
            InvokeCall = InvokeCall,
            Encoding = "@",
            Size = IntPtr.Size,
            Alignment = (int)Math.Log2(IntPtr.Size),
            ForeignType = FfiType.Pointer,
        };
        return d;
    }

    private static object MarshalFromNative(SelnebexTypeDescriptor descriptor, object target)
    {
        return ObjectiveCRuntime.GetInstanceInternal(descriptor.Type, (IntPtr)target, ObjectiveCRuntime.RetrievalMode.Strict);
    }

    private static object MarshalToNative(SelnebexTypeDescriptor descriptor, object target)
    {
        if (target == null)
        {
            // nil objects travel as IntPtr.Zero.
            return IntPtr.Zero;
        }

        return ((Id)target).NativePointer;
    }

    private static object InvokeCall(SelnebexTypeDescriptor descriptor, CallInterface callInterface, IntPtr functionPointer, object[] args)
    {
        // The result stays an unwrapped IntPtr; MarshalFromNative turns it into an object.
        callInterface.Invoke(functionPointer, out IntPtr result, args);
        return result;
    }
}

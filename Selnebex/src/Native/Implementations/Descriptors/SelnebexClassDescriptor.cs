/*
 * Describes Objective-C Class values (encoding "#") as pointer-sized libffi arguments. InvokeCall
 * returns the raw IntPtr. MarshalFromNative turns such a pointer into a managed instance of
 * descriptor.Type through ObjectiveCRuntime in Strict retrieval mode, and MarshalToNative reads
 * the pointer back through Id.NativePointer.
 */
using System;
using Selnebex.Native.ICalls;
using Selnebex.Native.LibFfi;

namespace Selnebex.Native.Implementations.Descriptors;

internal class SelnebexClassDescriptor
{
    internal static SelnebexTypeDescriptor Create()
    {
        if (Logger.DebugEnabled)
        {
            Logger.Debug("Marshalling", $"{nameof(SelnebexClassDescriptor)}.Create");
        }

        var d = new SelnebexTypeDescriptor
        {
            Type = typeof(Class),
            MarshalFromNative = MarshalFromNative,
            MarshalToNative = MarshalToNative,
            InvokeCall = InvokeCall,
            Encoding = "#",
            Size = IntPtr.Size,
            Alignment = (int)Math.Log2(IntPtr.Size),
            ForeignType = FfiType.Pointer,
        };
        return d;
    }

    private static object MarshalFromNative(SelnebexTypeDescriptor descriptor, object target)
    {
        // target must be a boxed IntPtr; any other boxed type fails the cast.
        return ObjectiveCRuntime.GetInstanceInternal(descriptor.Type, (IntPtr)target, ObjectiveCRuntime.RetrievalMode.Strict);
    }

    private static object MarshalToNative(SelnebexTypeDescriptor descriptor, object target)
    {
        // null maps to a null pointer, so nil can be passed.
        if (target == null)
        {
            return IntPtr.Zero;
        }

        // The value is read as an Id, so whatever is passed here must cast to Id.
        return ((Id)target).NativePointer;
    }

    private static object InvokeCall(SelnebexTypeDescriptor descriptor, CallInterface callInterface, IntPtr functionPointer, object[] args)
    {
        callInterface.Invoke(functionPointer, out IntPtr result, args);
        return result;
    }
}

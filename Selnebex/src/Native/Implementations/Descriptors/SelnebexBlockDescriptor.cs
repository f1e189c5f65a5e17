/*
 * Builds the descriptor for Block values: Objective-C encoding "?" and passed to libffi as one
 * pointer. A Block goes out as its NativePointer, and a call that returns this type gives back the
 * raw IntPtr without wrapping it.
 */
using System;
using Selnebex.Native.LibFfi;

namespace Selnebex.Native.Implementations.Descriptors;

public class SelnebexBlockDescriptor
{
    internal static SelnebexTypeDescriptor Create()
    {
        Logger.Debug("Marshalling", $"{nameof(SelnebexBlockDescriptor)}.Create");

        // Size is one pointer. Alignment is stored as a log2 exponent, so 8-byte pointers give
        // Log2(8) = 3.
        var d = new SelnebexTypeDescriptor
        {
            Type = typeof(Block),
            MarshalFromNative = MarshalFromNative,
            MarshalToNative = MarshalToNative,
            InvokeCall = InvokeCall,
            Encoding = "?",
            Size = IntPtr.Size,
            Alignment = (int)Math.Log2(IntPtr.Size),
            ForeignType = FfiType.Pointer,
        };
        return d;
    }

    private static object MarshalFromNative(SelnebexTypeDescriptor descriptor, object target)
    {
        Logger.Error("Marshalling", "Marshalling not supported for Selnebex.Block !!!");
        return null;
    }

    private static object MarshalToNative(SelnebexTypeDescriptor descriptor, object target)
    {
        // A null Block is passed as a null pointer.
        if (target == null)
        {
            return IntPtr.Zero;
        }

        return ((Block)target).NativePointer;
    }

    private static object InvokeCall(SelnebexTypeDescriptor descriptor, CallInterface callInterface, IntPtr functionPointer, object[] args)
    {
        // The raw pointer is boxed and returned unwrapped.
        callInterface.Invoke(functionPointer, out IntPtr result, args);
        return result;
    }
}

/*
 * Describes bool as a one-byte signed libffi value with encoding "c". The sbyte descriptor uses
 * the same encoding, so the encoding alone cannot tell the two apart. No marshal delegates are
 * set, and InvokeCall reads the result as bool.
 */
using System;
using Selnebex.Native.LibFfi;

namespace Selnebex.Native.Implementations.Descriptors;

internal class SystemBooleanDescriptor
{
    internal static SelnebexTypeDescriptor Create()
    {
        if (Logger.DebugEnabled)
        {
            Logger.Debug("Marshalling", $"{nameof(SystemBooleanDescriptor)}.Create");
        }

        // Log2(1) = 0, under the pointer cap, so the alignment is 2^0 = 1 byte.
        var d = new SelnebexTypeDescriptor
        {
            Type = typeof(bool),
            InvokeCall = InvokeCall,
            Encoding = "c",
            Size = sizeof(bool),
            Alignment = Math.Min((int)Math.Log2(sizeof(bool)), (int)Math.Log2(IntPtr.Size)),
            ForeignType = FfiType.SInt8,
        };
        return d;
    }

    private static object InvokeCall(SelnebexTypeDescriptor descriptor, CallInterface callInterface, IntPtr functionPointer, object[] args)
    {
        callInterface.Invoke(functionPointer, out bool result, args);
        return result;
    }
}

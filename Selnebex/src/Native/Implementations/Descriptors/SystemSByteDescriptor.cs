/*
 * Describes sbyte as a signed 8-bit libffi value with encoding "c", the same encoding the bool
 * descriptor uses. No marshal delegates are set, and InvokeCall reads the result as sbyte.
 */
using System;
using Selnebex.Native.LibFfi;

namespace Selnebex.Native.Implementations.Descriptors;

internal class SystemSByteDescriptor
{
    internal static SelnebexTypeDescriptor Create()
    {
        if (Logger.DebugEnabled)
        {
            Logger.Debug("Marshalling", $"{nameof(SystemSByteDescriptor)}.Create");
        }

        // Log2(1) = 0, so the alignment is 1 byte whatever the pointer size.
        var d = new SelnebexTypeDescriptor
        {
            Type = typeof(sbyte),
            InvokeCall = InvokeCall,
            Encoding = "c",
            Size = sizeof(sbyte),
            Alignment = Math.Min((int)Math.Log2(sizeof(sbyte)), (int)Math.Log2(IntPtr.Size)),
            ForeignType = FfiType.SInt8,
        };
        return d;
    }

    private static object InvokeCall(SelnebexTypeDescriptor descriptor, CallInterface callInterface, IntPtr functionPointer, object[] args)
    {
        callInterface.Invoke(functionPointer, out sbyte result, args);
        return result;
    }
}

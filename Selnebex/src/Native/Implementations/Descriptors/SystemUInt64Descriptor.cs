/*
 * Describes ulong as an unsigned 64-bit libffi value with encoding "Q". No marshal delegates are
 * set, and InvokeCall reads the result directly as ulong.
 */
using System;
using Selnebex.Native.LibFfi;

namespace Selnebex.Native.Implementations.Descriptors;

internal class SystemUInt64Descriptor
{
    internal static SelnebexTypeDescriptor Create()
    {
        if (Logger.DebugEnabled)
        {
            Logger.Debug("Marshalling", $"{nameof(SystemUInt64Descriptor)}.Create");
        }

        // Log2(8) = 3 gives 8-byte alignment; with 4-byte pointers the cap lowers it to Log2(4) =
        // 2.
        var d = new SelnebexTypeDescriptor
        {
            Type = typeof(ulong),
            InvokeCall = InvokeCall,
            Encoding = "Q",
            Size = sizeof(ulong),
            Alignment = Math.Min((int)Math.Log2(sizeof(ulong)), (int)Math.Log2(IntPtr.Size)),
            ForeignType = FfiType.UInt64,
        };
        return d;
    }

    private static object InvokeCall(SelnebexTypeDescriptor descriptor, CallInterface callInterface, IntPtr functionPointer, object[] args)
    {
        callInterface.Invoke(functionPointer, out ulong result, args);
        return result;
    }
}

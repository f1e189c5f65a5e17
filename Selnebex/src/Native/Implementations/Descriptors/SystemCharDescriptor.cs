/*
 * Describes char as an unsigned 16-bit value with encoding "S". The ushort descriptor has the same
 * encoding, size and libffi type; only the managed type that InvokeCall reads back differs.
 */
using System;
using Selnebex.Native.LibFfi;

namespace Selnebex.Native.Implementations.Descriptors;

internal class SystemCharDescriptor
{
    internal static SelnebexTypeDescriptor Create()
    {
        if (Logger.DebugEnabled)
        {
            Logger.Debug("Marshalling", $"{nameof(SystemCharDescriptor)}.Create");
        }

        // sizeof(char) is 2, so Alignment is Log2(2) = 1, an exponent meaning 2-byte alignment.
        var d = new SelnebexTypeDescriptor
        {
            Type = typeof(char),
            InvokeCall = InvokeCall,
            Encoding = "S",
            Size = sizeof(char),
            Alignment = Math.Min((int)Math.Log2(sizeof(char)), (int)Math.Log2(IntPtr.Size)),
            ForeignType = FfiType.UInt16,
        };
        return d;
    }

    private static object InvokeCall(SelnebexTypeDescriptor descriptor, CallInterface callInterface, IntPtr functionPointer, object[] args)
    {
        callInterface.Invoke(functionPointer, out char result, args);
        return result;
    }
}

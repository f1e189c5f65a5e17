/*
 * Describes ushort as an unsigned 16-bit libffi value with encoding "S", the same encoding, size
 * and libffi type as the char descriptor. InvokeCall reads the result as ushort.
 */
using System;
using Selnebex.Native.LibFfi;

namespace Selnebex.Native.Implementations.Descriptors;

internal class SystemUInt16Descriptor
{
    internal static SelnebexTypeDescriptor Create()
    {
        if (Logger.DebugEnabled)
        {
            Logger.Debug("Marshalling", $"{nameof(SystemUInt16Descriptor)}.Create");
        }

        // sizeof(ushort) is 2, so Alignment is Log2(2) = 1, meaning 2-byte alignment.
        var d = new SelnebexTypeDescriptor
        {
            Type = typeof(ushort),
            InvokeCall = InvokeCall,
            Encoding = "S",
            Size = sizeof(ushort),
            Alignment = Math.Min((int)Math.Log2(sizeof(ushort)), (int)Math.Log2(IntPtr.Size)),
            ForeignType = FfiType.UInt16,
        };
        return d;
    }

    private static object InvokeCall(SelnebexTypeDescriptor descriptor, CallInterface callInterface, IntPtr functionPointer, object[] args)
    {
        callInterface.Invoke(functionPointer, out ushort result, args);
        return result;
    }
}

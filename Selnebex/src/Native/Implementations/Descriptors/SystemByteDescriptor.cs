/*
 * Describes byte as an unsigned 8-bit libffi value with encoding "C". Only InvokeCall is set, and
 * it reads the returned value as byte with no marshal step.
 */
using System;
using Selnebex.Native.LibFfi;

namespace Selnebex.Native.Implementations.Descriptors;

internal class SystemByteDescriptor
{
    internal static SelnebexTypeDescriptor Create()
    {
        if (Logger.DebugEnabled)
        {
            Logger.Debug("Marshalling", $"{nameof(SystemByteDescriptor)}.Create");
        }

        // Log2(1) = 0, and taking the minimum with Log2(IntPtr.Size) keeps it at 0, meaning 1-byte
        // alignment.
        var d = new SelnebexTypeDescriptor
        {
            Type = typeof(byte),
            InvokeCall = InvokeCall,
            Encoding = "C",
            Size = sizeof(byte),
            Alignment = Math.Min((int)Math.Log2(sizeof(byte)), (int)Math.Log2(IntPtr.Size)),
            ForeignType = FfiType.UInt8,
        };
        return d;
    }

    private static object InvokeCall(SelnebexTypeDescriptor descriptor, CallInterface callInterface, IntPtr functionPointer, object[] args)
    {
        callInterface.Invoke(functionPointer, out byte result, args);
        return result;
    }
}

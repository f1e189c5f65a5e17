/*
 * Describes uint as an unsigned 32-bit libffi value with encoding "I". No marshal delegates are
 * set, and InvokeCall reads the result directly as uint.
 */
using System;
using Selnebex.Native.LibFfi;

namespace Selnebex.Native.Implementations.Descriptors;

internal class SystemUInt32Descriptor
{
    internal static SelnebexTypeDescriptor Create()
    {
        if (Logger.DebugEnabled)
        {
            Logger.Debug("Marshalling", $"{nameof(SystemUInt32Descriptor)}.Create");
        }

        // Log2(4) = 2 gives 4-byte alignment, which stays within the pointer-size cap on both 4-
        // and 8-byte pointers.
        var d = new SelnebexTypeDescriptor
        {
            Type = typeof(uint),
            InvokeCall = InvokeCall,
            Encoding = "I",
            Size = sizeof(uint),
            Alignment = Math.Min((int)Math.Log2(sizeof(uint)), (int)Math.Log2(IntPtr.Size)),
            ForeignType = FfiType.UInt32,
        };
        return d;
    }

    private static object InvokeCall(SelnebexTypeDescriptor descriptor, CallInterface callInterface, IntPtr functionPointer, object[] args)
    {
        callInterface.Invoke(functionPointer, out uint result, args);
        return result;
    }
}

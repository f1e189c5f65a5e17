/*
 * Describes int as a signed 32-bit libffi value with encoding "i". No marshal delegates are set,
 * and InvokeCall reads the result directly as int.
 */
using System;
using Selnebex.Native.LibFfi;

namespace Selnebex.Native.Implementations.Descriptors;

internal class SystemInt32Descriptor
{
    internal static SelnebexTypeDescriptor Create()
    {
        if (Logger.DebugEnabled)
        {
            Logger.Debug("Marshalling", $"{nameof(SystemInt32Descriptor)}.Create");
        }

        // Log2(4) = 2 gives 4-byte alignment; with 4-byte pointers the cap Log2(4) is also 2, so
        // nothing changes.
        var d = new SelnebexTypeDescriptor
        {
            Type = typeof(int),
            InvokeCall = InvokeCall,
            Encoding = "i",
            Size = sizeof(int),
            Alignment = Math.Min((int)Math.Log2(sizeof(int)), (int)Math.Log2(IntPtr.Size)),
            ForeignType = FfiType.SInt32,
        };
        return d;
    }

    private static object InvokeCall(SelnebexTypeDescriptor descriptor, CallInterface callInterface, IntPtr functionPointer, object[] args)
    {
        callInterface.Invoke(functionPointer, out int result, args);
        return result;
    }
}

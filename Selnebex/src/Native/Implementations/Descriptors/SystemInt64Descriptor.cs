/*
 * Describes long as a signed 64-bit libffi value with encoding "q". No marshal delegates are set,
 * and InvokeCall reads the result directly as long.
 */
using System;
using Selnebex.Native.LibFfi;

namespace Selnebex.Native.Implementations.Descriptors;

internal class SystemInt64Descriptor
{
    internal static SelnebexTypeDescriptor Create()
    {
        if (Logger.DebugEnabled)
        {
            Logger.Debug("Marshalling", $"{nameof(SystemInt64Descriptor)}.Create");
        }

        // Log2(8) = 3 gives 8-byte alignment; with 4-byte pointers the cap Log2(4) = 2 lowers it
        // to 4-byte alignment.
        var d = new SelnebexTypeDescriptor
        {
            Type = typeof(long),
            InvokeCall = InvokeCall,
            Encoding = "q",
            Size = sizeof(long),
            Alignment = Math.Min((int)Math.Log2(sizeof(long)), (int)Math.Log2(IntPtr.Size)),
            ForeignType = FfiType.SInt64,
        };
        return d;
    }

    private static object InvokeCall(SelnebexTypeDescriptor descriptor, CallInterface callInterface, IntPtr functionPointer, object[] args)
    {
        callInterface.Invoke(functionPointer, out long result, args);
        return result;
    }
}

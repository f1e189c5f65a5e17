/*
 * Describes short as a signed 16-bit libffi value with encoding "s". No marshal delegates are set,
 * and InvokeCall reads the result directly as short.
 */
using System;
using Selnebex.Native.LibFfi;

namespace Selnebex.Native.Implementations.Descriptors;

internal class SystemInt16Descriptor
{
    internal static SelnebexTypeDescriptor Create()
    {
        if (Logger.DebugEnabled)
        {
            Logger.Debug("Marshalling", $"{nameof(SystemInt16Descriptor)}.Create");
        }

        // Log2(2) = 1 stays under the pointer-size cap, so the alignment is 2 bytes; the cap keeps
        // any value from needing more than pointer alignment.
        var d = new SelnebexTypeDescriptor
        {
            Type = typeof(short),
            InvokeCall = InvokeCall,
            Encoding = "s",
            Size = sizeof(short),
            Alignment = Math.Min((int)Math.Log2(sizeof(short)), (int)Math.Log2(IntPtr.Size)),
            ForeignType = FfiType.SInt16,
        };
        return d;
    }

    private static object InvokeCall(SelnebexTypeDescriptor descriptor, CallInterface callInterface, IntPtr functionPointer, object[] args)
    {
        callInterface.Invoke(functionPointer, out short result, args);
        return result;
    }
}

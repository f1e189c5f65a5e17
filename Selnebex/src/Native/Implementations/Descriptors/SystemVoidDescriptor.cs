/*
 * Describes a void return with a null Type and the libffi Void type. InvokeCall runs the call
 * through the overload that reads no result, and always returns null.
 */
using System;
using Selnebex.Native.LibFfi;

namespace Selnebex.Native.Implementations.Descriptors;

internal class SystemVoidDescriptor
{
    internal static SelnebexTypeDescriptor Create()
    {
        if (Logger.DebugEnabled)
        {
            Logger.Debug("Marshalling", $"{nameof(SystemVoidDescriptor)}.Create");
        }

        // Size 4 gives Alignment Log2(4) = 2; both are fixed values and do not depend on the
        // pointer size.
        var d = new SelnebexTypeDescriptor
        {
            Type = null,
            InvokeCall = InvokeCall,
            Encoding = "v",
            Size = 4,
            Alignment = Math.Min((int)Math.Log2(4), (int)Math.Log2(4)),
            ForeignType = FfiType.Void,
        };
        return d;
    }

    private static object InvokeCall(SelnebexTypeDescriptor descriptor, CallInterface callInterface, IntPtr functionPointer, object[] args)
    {
        callInterface.Invoke(functionPointer, args);
        return null;
    }
}

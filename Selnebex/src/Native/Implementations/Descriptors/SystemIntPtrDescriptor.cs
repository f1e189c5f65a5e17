using System;
using Selnebex.Native.LibFfi;

namespace Selnebex.Native.Implementations.Descriptors;

/// <summary>
/// Native integers travel as untyped pointers with encoding "^v", so comparison treats them like any
/// other pointer-like code; a bare "^" is no complete type, and the GNU runtime aborts parsing the
/// encoding of an exported method that has one.
/// </summary>
internal class SystemIntPtrDescriptor
{
    internal static SelnebexTypeDescriptor Create()
    {
        if (Logger.DebugEnabled)
        {
            Logger.Debug("Marshalling", $"{nameof(SystemIntPtrDescriptor)}.Create");
        }

        var d = new SelnebexTypeDescriptor
        {
            Type = typeof(nint),
            InvokeCall = InvokeCall,
            Encoding = "^v",
            Size = IntPtr.Size,
            Alignment = Math.Min((int)Math.Log2(IntPtr.Size), (int)Math.Log2(IntPtr.Size)),
            ForeignType = FfiType.Pointer,
        };
        return d;
    }

    private static object InvokeCall(SelnebexTypeDescriptor descriptor, CallInterface callInterface, IntPtr functionPointer, object[] args)
    {
        // The result is read back as a pointer-sized integer.
        callInterface.Invoke(functionPointer, out nint result, args);
        return result;
    }
}

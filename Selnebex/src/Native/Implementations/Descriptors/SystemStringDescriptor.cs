/*
 * Passes managed strings to native code as "*" C strings. MarshalToNative allocates an ANSI copy
 * through NativeMethods and FreeNativeStorage releases it, so each marshalled value needs a
 * matching free. No InvokeCall is set, so SelnebexNativeCall.Invoke throws when string is the
 * return type.
 */
using System;
using Selnebex.Native.LibFfi;

namespace Selnebex.Native.Implementations.Descriptors;

internal class SystemStringDescriptor
{
    internal static SelnebexTypeDescriptor Create()
    {
        if (Logger.DebugEnabled)
        {
            Logger.Debug("Marshalling", $"{nameof(SystemStringDescriptor)}.Create");
        }

        var d = new SelnebexTypeDescriptor
        {
            Type = typeof(string),
            MarshalFromNative = MarshalFromNative,
            MarshalToNative = MarshalToNative,
            FreeNativeStorage = FreeNativeStorage,
            Encoding = "*",
            Size = IntPtr.Size,
            Alignment = (int)Math.Log2(IntPtr.Size),
            ForeignType = FfiType.Pointer,
        };
        return d;
    }

    private static object MarshalFromNative(SelnebexTypeDescriptor descriptor, object target)
    {
        Logger.Error("Marshalling", "Marshalling not supported for System.String !!!");
        return null;
    }

    private static object MarshalToNative(SelnebexTypeDescriptor descriptor, object target)
    {
        if (target == null)
        {
            return IntPtr.Zero;
        }

        // The returned pointer owns newly allocated native memory; it must go to FreeNativeStorage
        // after the call.
        return NativeMethods.CopyStringToCStringAnsi((string)target);
    }

    private static void FreeNativeStorage(SelnebexTypeDescriptor descriptor, object target)
    {
        // Both null and a zero pointer are skipped, which matches what MarshalToNative returns for
        // a null string.
        if (target == null || (IntPtr)target == IntPtr.Zero)
        {
            return;
        }

        NativeMethods.Free((IntPtr)target);
    }
}

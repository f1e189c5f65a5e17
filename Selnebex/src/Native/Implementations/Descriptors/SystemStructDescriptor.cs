/*
 * Describes a struct whose encoding, size and libffi type come from the caller. InvokeCall has
 * libffi write the return value into a temporary native buffer, copies that into a boxed managed
 * struct and frees the buffer.
 */
using System;
using Selnebex.Native.LibFfi;

namespace Selnebex.Native.Implementations.Descriptors;

internal class SystemStructDescriptor
{
    internal static SelnebexTypeDescriptor Create(Type type, string encoding, int size, FfiType foreignType)
    {
        if (Logger.DebugEnabled)
        {
            const string n = nameof(SystemStructDescriptor);
            var name = type.Name;
            Logger.Debug("Marshalling", $"{n}.Create({name}, {encoding}, {size})");
        }

        // The Log2 result is truncated: size 12 gives 3, and size 24 gives 4, which is capped to 3
        // with 8-byte pointers.
        var d = new SelnebexTypeDescriptor
        {
            Type = type,
            InvokeCall = InvokeCall,
            Encoding = encoding,
            Size = size,
            Alignment = Math.Min((int)Math.Log2(size), (int)Math.Log2(IntPtr.Size)),
            ForeignType = foreignType,
        };
        return d;
    }

    private static unsafe object InvokeCall(SelnebexTypeDescriptor descriptor, CallInterface callInterface, IntPtr functionPointer, object[] args)
    {
        // The buffer is sized from NativeMethods.SizeOf of the type, not from the size given to
        // Create.
        void* buffer = NativeMethods.Alloc((nuint)NativeMethods.SizeOf(descriptor.Type));
        try
        {
            callInterface.InvokeNonGeneric(functionPointer, descriptor.Type, buffer, args);
            // The copy is made before the finally block frees the buffer, and the buffer is freed
            // even if the call throws.
            return NativeMethods.PointerToStructure((IntPtr)buffer, descriptor.Type);
        }
        finally
        {
            NativeMethods.Free(buffer);
        }
    }
}

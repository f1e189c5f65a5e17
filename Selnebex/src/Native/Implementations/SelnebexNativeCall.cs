/*
 * Bundles the prepared call interface, the message pointers and the type descriptors for one call.
 * Invoke dispatches on the return descriptor alone, whose InvokeCall reads the result and boxes
 * it.
 */
using System;
using Selnebex.Native.LibFfi;

namespace Selnebex.Native.Implementations;

internal struct SelnebexNativeCall
{
    internal CallInterface Cif { get; set; }

    internal IntPtr Message { get; set; }

    internal IntPtr MessageSuper { get; set; }

    internal SelnebexTypeDescriptor ReturnDescriptor { get; set; }

    internal SelnebexTypeDescriptor[] ParameterDescriptors { get; set; }

    internal object Invoke(IntPtr functionPointer, object[] args)
    {
        var invokeCall = ReturnDescriptor.InvokeCall;
        if (invokeCall == null)
        {
            // This is reached for descriptors whose InvokeCall is unset, such as the string
            // descriptor or Empty.
            throw new NotImplementedException(
                "InvokeCall must be provided for all type descriptors but this one is missing it.");
        }

        return invokeCall(ReturnDescriptor, Cif, functionPointer, args);
    }
}

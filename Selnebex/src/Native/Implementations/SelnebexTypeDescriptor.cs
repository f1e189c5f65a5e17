/*
 * Holds, for each managed type, its Objective-C encoding, size, log2 alignment exponent, libffi
 * type, and the delegates that marshal, free and invoke. Any delegate a factory leaves unset stays
 * null.
 */
using System;
using Selnebex.Native.LibFfi;

namespace Selnebex.Native.Implementations;

internal struct SelnebexTypeDescriptor
{
    /// <summary>
    /// Every field is null or zero, including InvokeCall.
    /// </summary>
    internal static SelnebexTypeDescriptor Empty => default(SelnebexTypeDescriptor);

    internal Type Type { get; set; }

    internal MarshalFromNativeDelegate MarshalFromNative { get; set; }

    internal MarshalToNativeDelegate MarshalToNative { get; set; }

    internal FreeNativeStorageDelegate FreeNativeStorage { get; set; }

    internal string Encoding { get; set; }

    internal int Size { get; set; }

    internal int Alignment { get; set; }

    // FFI stuffs

    internal FfiType ForeignType { get; set; }

    internal ConvertFromManagedDelegate ConvertFromManaged { get; set; }

    internal ConvertToManagedDelegate ConvertToManaged { get; set; }

    internal InvokeCallDelegate InvokeCall { get; set; }
}

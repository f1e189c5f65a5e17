using System.Runtime.InteropServices;

namespace Selnebex.Native.LibFfi;

/// <summary>
/// A libffi type: the built-in ones are the library's ffi_type_* data, a struct type owns a native
/// ffi_type whose size and alignment libffi fills in when a call interface is prepared.
/// </summary>
internal sealed unsafe class FfiType
{
    [StructLayout(LayoutKind.Sequential)]
    private struct ffi_type
    {
        internal nuint size;
        internal ushort alignment;
        internal ushort type;
        internal nint* elements;
    }

    internal static readonly FfiType Void = new("ffi_type_void", TypeKind.Void);
    internal static readonly FfiType UInt8 = new("ffi_type_uint8", TypeKind.UInt8);
    internal static readonly FfiType SInt8 = new("ffi_type_sint8", TypeKind.SInt8);
    internal static readonly FfiType UInt16 = new("ffi_type_uint16", TypeKind.UInt16);
    internal static readonly FfiType SInt16 = new("ffi_type_sint16", TypeKind.SInt16);
    internal static readonly FfiType UInt32 = new("ffi_type_uint32", TypeKind.UInt32);
    internal static readonly FfiType SInt32 = new("ffi_type_sint32", TypeKind.SInt32);
    internal static readonly FfiType UInt64 = new("ffi_type_uint64", TypeKind.UInt64);
    internal static readonly FfiType SInt64 = new("ffi_type_sint64", TypeKind.SInt64);
    internal static readonly FfiType Float = new("ffi_type_float", TypeKind.Float);
    internal static readonly FfiType Double = new("ffi_type_double", TypeKind.Double);
    internal static readonly FfiType Pointer = new("ffi_type_pointer", TypeKind.Pointer);

    /// <summary>
    /// Struct elements are kept referenced, since the native element array points at them.
    /// </summary>
    private readonly FfiType[] _elements;

    private FfiType(string symbol, TypeKind kind)
    {
        NativePointer = NativeLibrary.GetExport(Library.PointerToLibFFI.Value, symbol);
        Kind = kind;
    }

    internal FfiType(TypeKind kind, IEnumerable<FfiType> elements)
    {
        _elements = elements.ToArray();
        var type = (ffi_type*)NativeMemory.AllocZeroed((nuint)sizeof(ffi_type));
        type->type = (ushort)kind;
        type->elements = (nint*)NativeMemory.AllocZeroed((nuint)((_elements.Length + 1) * sizeof(nint)));
        for (var i = 0; i < _elements.Length; i++)
        {
            type->elements[i] = _elements[i].NativePointer;
        }

        NativePointer = (nint)type;
        Kind = kind;
    }

    internal nint NativePointer { get; }

    internal TypeKind Kind { get; }

    /// <summary>
    /// Size in bytes; for a struct it is known once a call interface using it is prepared.
    /// </summary>
    internal int Size => (int)((ffi_type*)NativePointer)->size;
}

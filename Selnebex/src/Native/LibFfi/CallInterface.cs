using System.Runtime.InteropServices;

namespace Selnebex.Native.LibFfi;

/// <summary>
/// A prepared libffi call interface (ffi_cif): the return and argument types of one native signature,
/// fixed or variadic. Invoke copies the boxed arguments to native storage and calls through ffi_call.
/// </summary>
internal sealed unsafe class CallInterface
{
    private static readonly Lazy<nint> _prepCif = new(() => NativeLibrary.GetExport(Library.PointerToLibFFI.Value, "ffi_prep_cif"));
    private static readonly Lazy<nint> _prepCifVar = new(() => NativeLibrary.GetExport(Library.PointerToLibFFI.Value, "ffi_prep_cif_var"));
    private static readonly Lazy<nint> _call = new(() => NativeLibrary.GetExport(Library.PointerToLibFFI.Value, "ffi_call"));

    /// <summary>
    /// Room for the native ffi_cif, which is larger than 32 bytes on no supported platform.
    /// </summary>
    private const int CifSize = 64;

    /// <summary>
    /// Integer return values are widened to a whole ffi_arg register by libffi.
    /// </summary>
    private const int MinimumReturnSize = 16;

    private readonly FfiType _returnType;
    private readonly FfiType[] _argumentTypes;

    internal CallInterface(Abi abi, FfiType returnType, FfiType[] argumentTypes)
        : this(abi, -1, returnType, argumentTypes)
    {
    }

    internal CallInterface(Abi abi, int fixedArgumentCount, FfiType returnType, FfiType[] argumentTypes)
    {
        _returnType = returnType;
        _argumentTypes = argumentTypes;
        NativePointer = (nint)NativeMemory.AllocZeroed(CifSize);
        var types = (nint*)NativeMemory.Alloc((nuint)(Math.Max(1, argumentTypes.Length) * sizeof(nint)));
        for (var i = 0; i < argumentTypes.Length; i++)
        {
            types[i] = argumentTypes[i].NativePointer;
        }

        Status status;
        if (fixedArgumentCount < 0)
        {
            var prep = (delegate* unmanaged<nint, int, uint, nint, nint*, Status>)_prepCif.Value;
            status = prep(NativePointer, ToNative(abi), (uint)argumentTypes.Length, returnType.NativePointer, types);
        }
        else
        {
            var prep = (delegate* unmanaged<nint, int, uint, uint, nint, nint*, Status>)_prepCifVar.Value;
            status = prep(NativePointer, ToNative(abi), (uint)fixedArgumentCount, (uint)argumentTypes.Length, returnType.NativePointer, types);
        }

        if (status != Status.Ok)
        {
            throw new StatusException(status, "Failed to prepare the call interface");
        }
    }

    /// <summary>
    /// The native ffi_cif; it lives as long as the process, as prepared calls are cached.
    /// </summary>
    internal nint NativePointer { get; }

    internal FfiType ReturnType => _returnType;

    internal IReadOnlyList<FfiType> ArgumentTypes => _argumentTypes;

    internal void Invoke(nint functionPointer, object[] args)
    {
        var buffer = stackalloc byte[MinimumReturnSize];
        InvokeNonGeneric(functionPointer, null, buffer, args);
    }

    internal void Invoke<T>(nint functionPointer, out T result, object[] args)
    {
        var buffer = stackalloc byte[MinimumReturnSize];
        InvokeNonGeneric(functionPointer, typeof(T), buffer, args);
        result = (T)NativeMethods.PointerToStructure((nint)buffer, typeof(T));
    }

    /// <summary>
    /// Calls the function with the return value written to the given buffer, which must hold the
    /// return type (at least an ffi_arg for integers).
    /// </summary>
    internal void InvokeNonGeneric(nint functionPointer, Type returnType, void* returnBuffer, object[] args)
    {
        var count = _argumentTypes.Length;
        var offsets = stackalloc int[count];
        var total = 0;
        for (var i = 0; i < count; i++)
        {
            offsets[i] = total;
            total += (Math.Max(_argumentTypes[i].Size, sizeof(nint)) + 15) & ~15;
        }

        var storage = (byte*)NativeMemory.AllocZeroed((nuint)Math.Max(total, 1));
        var values = stackalloc nint[Math.Max(count, 1)];
        try
        {
            for (var i = 0; i < count; i++)
            {
                values[i] = (nint)(storage + offsets[i]);
                NativeMethods.ValueToPointer(args[i], values[i]);
            }

            var call = (delegate* unmanaged<nint, nint, void*, nint*, void>)_call.Value;
            call(NativePointer, functionPointer, returnBuffer, values);
        }
        finally
        {
            NativeMemory.Free(storage);
        }
    }

    /// <summary>
    /// FFI_DEFAULT_ABI: FFI_UNIX64 on x86-64, FFI_SYSV on arm64.
    /// </summary>
    private static int ToNative(Abi abi)
    {
        return RuntimeInformation.ProcessArchitecture == Architecture.X64 ? 2 : 1;
    }
}

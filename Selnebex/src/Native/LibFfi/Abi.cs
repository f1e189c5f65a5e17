namespace Selnebex.Native.LibFfi;

/// <summary>
/// Calling conventions of libffi. Default stands for the platform's FFI_DEFAULT_ABI, which
/// CallInterface resolves for the running architecture.
/// </summary>
internal enum Abi
{
    Default,
}

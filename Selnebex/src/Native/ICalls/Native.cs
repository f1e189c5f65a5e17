/*
 * Sequential-layout structs and a flag enum mirror a native block in memory: a header carrying
 * flags, an invoke pointer and a descriptor with size and copy/dispose callbacks, then two
 * trailing pointer-sized fields.
 */
using System;
using System.Runtime.InteropServices;

namespace Selnebex.Native.ICalls;

[StructLayout(LayoutKind.Sequential)]
internal struct BlockDescriptor
{
    internal nuint Reserved;
    internal nuint Size;
    internal unsafe delegate* unmanaged[Cdecl]<void*, void*, void> Copy;
    internal unsafe delegate* unmanaged[Cdecl]<void*, void> Dispose;
}

[StructLayout(LayoutKind.Sequential)]
internal struct BlockLayout
{
    internal nint Isa;
    internal BlockFlags Flags;
    internal int Reserved;
    internal nint Invoke;
    internal unsafe BlockDescriptor* Descriptor;

    internal nint GcHandleThunk;
    internal nint GcHandleTarget;
}

[Flags]
internal enum BlockFlags
{
    /// <summary>
    /// The low 16 bits hold a reference count, and the flag bits start at bit 24.
    /// </summary>
    RefCountMask = 65535,
    NeedsFree = 1 << 24,
    HasCopyDispose = 1 << 25,
    HasCtor = 1 << 26,
    IsGc = 1 << 27,
    IsGlobal = 1 << 28,
    HasDescriptor = 1 << 29,
}

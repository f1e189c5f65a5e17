/*
 * Loads libffi once per process and probes whether the loaded library exports ffi_prep_cif_var. It
 * picks a fixed macOS path, or otherwise a Linux soname.
 */
namespace Selnebex.Native.LibFfi
{
    using System;
    using System.Runtime.InteropServices;

    internal sealed class Library
    {
        internal const string LIBRARY_NAME = "/usr/lib/libffi.dylib";
        internal const string LIBRARY_NAME_LINUX = "libffi.so.8";

        internal static readonly bool TypeHasLongDoubleSupport = true;
        internal static readonly bool TypeHasComplexSupport = true;
        internal static readonly bool TypeHasComplexLongDoubleSupport = true;

        /// <summary>
        /// Load throws if the library is missing, and Lazy caches that exception for later reads.
        /// </summary>
        internal static readonly Lazy<IntPtr> PointerToLibFFI = new Lazy<IntPtr>(() => NativeLibrary.Load(OperatingSystem.IsMacOS() ? LIBRARY_NAME : LIBRARY_NAME_LINUX));
        /// <summary>
        /// Reading this forces the load first; only the export's presence is kept.
        /// </summary>
        internal static readonly Lazy<bool> HasFfiPrepCifVar = new Lazy<bool>(() => NativeLibrary.TryGetExport(PointerToLibFFI.Value, "ffi_prep_cif_var", out IntPtr ptr));
    }
}

using System;
using System.Runtime.InteropServices;

namespace Selnebex.CoreFoundation
{
    /// <summary>
    /// Base boilerplate class for all CF objects manipulation.
    /// </summary>
    public static class CFTypeRef
    {
        /// <summary>
        /// Passing a zero pointer makes CoreFoundation abort, so callers check for zero first.
        /// </summary>
        [DllImport(Constants.LIBRARY_COREFOUNDATION, EntryPoint = "CFRelease")]
        public static extern void CFRelease(IntPtr ptr);
    }
}

using System;
using System.Runtime.InteropServices;

namespace Selnebex.CoreFoundation
{
    /// <summary>
    /// CF Bundle class.
    /// </summary>
    public static class CFBundle
    {
        [DllImport(Constants.LIBRARY_COREFOUNDATION, EntryPoint = "CFBundleGetMainBundle")]
        internal static extern IntPtr CFBundleGetMainBundle();

        [DllImport(Constants.LIBRARY_COREFOUNDATION, EntryPoint = "CFBundleCopyBundleURL")]
        internal static extern IntPtr CFBundleCopyBundleURL(IntPtr bundle);

        /// <summary>
        /// Gets the path of the main bundle.
        /// </summary>
        /// <value>The main bundle path.</value>
        public static string? MainBundlePath
        {
            get { return GetBundlePath(CFBundleGetMainBundle()); }
        }

        /// <summary>
        /// Gets the bundle path.
        /// </summary>
        /// <param name="bundle">The bundle.</param>
        /// <returns>The file system path of the bundle.</returns>
        public static string? GetBundlePath(IntPtr bundle)
        {
            // The URL comes from a Copy call, so it is released here once the path is read.
            var url = CFBundleCopyBundleURL(bundle);
            var path = CFURL.GetFileSystemPath(url);
            CFURL.Release(url);
            url = IntPtr.Zero;
            return path;
        }

        /// <summary>
        /// Releases the specified bundle.
        /// </summary>
        /// <param name="bundle">The bundle.</param>
        public static void Release(IntPtr bundle)
        {
            CFTypeRef.CFRelease(bundle);
        }
    }
}

/*
 * Reads path strings out of native CFURL objects. Each getter copies a CFString from the URL,
 * converts it with CFString.ToUTF8String and then releases the copy, so only the managed string
 * outlives the call. The URL itself is never released here: the caller keeps ownership of it, as
 * CFBundle.GetBundlePath shows by releasing it after GetFileSystemPath.
 */
using System;
using System.Runtime.InteropServices;

namespace Selnebex.CoreFoundation
{
    /// <summary>
    /// CF URL class.
    /// </summary>
    public static class CFURL
    {
        [DllImport(Constants.LIBRARY_COREFOUNDATION, EntryPoint = "CFURLCopyPath")]
        internal static extern IntPtr CFURLCopyPath(IntPtr url);

        [DllImport(Constants.LIBRARY_COREFOUNDATION, EntryPoint = "CFURLCopyFileSystemPath")]
        internal static extern IntPtr CFURLCopyFileSystemPath(IntPtr url, CFURLPathStyle pathStyle);

        public static string GetPath(IntPtr url)
        {
            IntPtr cfPath = CFURLCopyPath(url);
            // When the copy comes back as a null pointer, the method returns string.Empty rather
            // than null.
            if (cfPath != IntPtr.Zero)
            {
                string result = CFString.ToUTF8String(cfPath);
                CFString.Release(cfPath);
                cfPath = IntPtr.Zero;
                return result;
            }
            return string.Empty;
        }

        public static string GetFileSystemPath(IntPtr url)
        {
            // Defaults to the POSIX style, which gives slash-separated paths.
            return GetFileSystemPath(url, CFURLPathStyle.kCFURLPOSIXPathStyle);
        }

        public static string GetFileSystemPath(IntPtr url, CFURLPathStyle pathStyle)
        {
            IntPtr cfPath = CFURLCopyFileSystemPath(url, pathStyle);
            if (cfPath != IntPtr.Zero)
            {
                string result = CFString.ToUTF8String(cfPath);
                // The Copy call hands ownership of the string to this method, so it must be
                // released after conversion or it leaks.
                CFString.Release(cfPath);
                cfPath = IntPtr.Zero;
                return result;
            }
            return string.Empty;
        }

        /// <summary>
        /// Releases the specified URL.
        /// </summary>
        /// <param name="url">The URL.</param>
        public static void Release(IntPtr url)
        {
            CFTypeRef.CFRelease(url);
        }
    }
}

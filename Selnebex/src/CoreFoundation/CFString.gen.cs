using System;
using System.Runtime.InteropServices;

namespace Selnebex.CoreFoundation
{
    /// <summary>
    /// A mutable string manipulator class.
    /// </summary>
    public static class CFString
    {
        [DllImport(Constants.LIBRARY_COREFOUNDATION, EntryPoint = "CFStringCreateWithCharacters")]
        internal static extern IntPtr CFStringCreateWithCharacters(IntPtr allocator, IntPtr chars, nint numChars);

        [DllImport(Constants.LIBRARY_COREFOUNDATION, EntryPoint = "CFStringCreateWithCString")]
        internal static extern IntPtr CFStringCreateWithCString(IntPtr allocator, string cString, uint encoding);

        /// <cref>CFStringGetLength</cref>
        [DllImport(Constants.LIBRARY_COREFOUNDATION, EntryPoint = "CFStringGetLength")]
        internal static extern int CFStringGetLength(IntPtr cfStr);

        /// <cref>CFStringGetMaximumSizeForEncoding</cref>
        [DllImport(Constants.LIBRARY_COREFOUNDATION, EntryPoint = "CFStringGetMaximumSizeForEncoding")]
        internal static extern int CFStringGetMaximumSizeForEncoding(long length, uint encoding);

        /// <cref>CFStringGetCString</cref>
        [DllImport(Constants.LIBRARY_COREFOUNDATION, EntryPoint = "CFStringGetCString")]
        internal static extern bool CFStringGetCString(IntPtr cfString, IntPtr buffer, int bufferSize, uint encoding);

        /// <cref>CFStringGetCStringPtr</cref>
        [DllImport(Constants.LIBRARY_COREFOUNDATION, EntryPoint = "CFStringGetCStringPtr")]
        internal static extern IntPtr CFStringGetCStringPtr(IntPtr cfStr, CFStringBuiltInEncodings encoding);

        /// <summary>
        /// Creates a .NET string from a CFString.
        /// </summary>
        /// <param name="cfString">The native cfString.</param>
        /// <returns>The new .NET string</returns>
        public static string ToUTF8String(IntPtr cfString)
        {
            return ToUTF8String(cfString, (uint)CFStringBuiltInEncodings.kCFStringEncodingUTF8);
        }

        /// <summary>
        /// Creates a .NET string from a native cfString.
        /// </summary>
        /// <param name="cfString">The native cfString.</param>
        /// <param name="encoding">The encoding to use.</param>
        /// <returns>The new .NET string</returns>
        public static string ToUTF8String(IntPtr cfString, uint encoding)
        {
            string result = string.Empty;
            if (cfString == IntPtr.Zero)
            {
                return result;
            }

            // Room for one extra byte holds the terminating zero that CFStringGetCString writes.
            int size = CFStringGetMaximumSizeForEncoding(CFStringGetLength(cfString), encoding) + 1;
            IntPtr buffer = Marshal.AllocHGlobal(size);
            if (buffer != IntPtr.Zero)
            {
                // On a failed conversion the result stays empty rather than null.
                if (CFStringGetCString(cfString, buffer, size, encoding))
                {
                    result = Marshal.PtrToStringAuto(buffer);
                }
                Marshal.FreeHGlobal(buffer);
                buffer = IntPtr.Zero;
            }
            return result;
        }

        /// <summary>
        /// Creates a native CFString native instance from a .NET string.
        /// </summary>
        /// <param name="utf8String">The string.</param>
        /// <returns>CFString instance</returns>
        public static IntPtr CopyFromUTF8String(string? utf8String)
        {
            return CopyFromUTF8String(utf8String, (uint)CFStringBuiltInEncodings.kCFStringEncodingUTF8);
        }

        /// <summary>
        /// Creates a native CFString native instance from a .NET string.
        /// </summary>
        /// <param name="utf8String">The string.</param>
        /// <param name="encoding">The encoding to use.</param>
        /// <returns>The new native CFString instance</returns>
        public static IntPtr CopyFromUTF8String(string? utf8String, uint encoding)
        {
            IntPtr result = IntPtr.Zero;
            if (utf8String != null)
            {
                result = CFStringCreateWithCString(IntPtr.Zero, utf8String, encoding);
            }
            return result;
        }

        /// <summary>
        /// Releases the specified CF string.
        /// </summary>
        /// <param name="cfString">The native CFString instance.</param>
        public static void Release(IntPtr cfString)
        {
            CFTypeRef.CFRelease(cfString);
        }
    }
}

/*
 * Declares Windows interop helpers: creating a shell item from a parsing name, typed SendMessage
 * overloads for tree- and list-view enum values, a version-gated SetWindowTheme wrapper, a POINTL
 * point struct, and a disposable scope that sets the process error mode and restores the previous
 * one.
 */
using System;
using System.Runtime.InteropServices;

namespace Cysaren.Shell
{
    using System.Windows.Forms;

    class VistaControl
    {
        public const int STM_SETICON = 0x0170;

        /// <summary>
        /// PreserveSig = false makes a failing HRESULT throw an exception; IidParameterIndex = 2
        /// tells the marshaler that riid names the interface returned in ppv.
        /// </summary>
        [DllImport("shell32.dll", PreserveSig = false, CharSet = CharSet.Unicode, EntryPoint = "SHCreateItemFromParsingName")]
        public static extern void SHCreateItemFromParsingName(
            [In, MarshalAs(UnmanagedType.LPWStr)] string pszPath,
            [In] IntPtr pbc,
            [In, MarshalAs(UnmanagedType.LPStruct)] Guid riid,
            [Out, MarshalAs(UnmanagedType.Interface, IidParameterIndex = 2)] out IShellItemNative ppv);

        [DllImport("uxtheme", CharSet = CharSet.Unicode, EntryPoint = "SetWindowTheme")]
        private extern static int SetWindowTheme(IntPtr hWnd, string textSubAppName, string textSubIdList);

        public const int WM_USER = 0x0400;

        [DllImport("user32.dll", CharSet = CharSet.Auto, EntryPoint = "SendMessage")]
        internal static extern IntPtr SendMessage(IntPtr hWnd, VistaConstsTreeView Msg, VistaConstsTreeView wParam, VistaConstsTreeView lParam);
        [DllImport("user32.dll", CharSet = CharSet.Auto, EntryPoint = "SendMessage")]
        internal static extern IntPtr SendMessage(IntPtr hWnd, VistaConstsListView Msg, VistaConstsListView wParam, VistaConstsListView lParam);

        internal static int SetWindowThemeChecked(IntPtr hWnd, string textSubAppName, string textSubIdList)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                // This requires NT 5.1 or later: 5.1 and 6.0 pass, while 5.0 falls through.
                if (((Environment.OSVersion.Version.Major == 5) && (Environment.OSVersion.Version.Minor >= 1)) || (Environment.OSVersion.Version.Major > 5))
                {
                    return SetWindowTheme(hWnd, textSubAppName, textSubIdList);
                }
            }

            // -1 is returned when the theme call is skipped on older systems.
            return -1;
        }
    }

    internal struct POINTL
    {
        public int X;
        public int Y;

        public POINTL(int x, int y)
        {
            this.X = x;
            this.Y = y;
        }
    }

    /// <summary>
    /// Use it in a using block: the constructor applies the new mode and keeps the old one, and
    /// Dispose restores it.
    /// </summary>
    internal struct ChangeErrorMode : IDisposable
    {
        int _oldMode;

        public ChangeErrorMode(ErrorModes mode)
        {
            // SetErrorMode returns the mode that was in effect before the call.
            _oldMode = SafeNativeMethods.SetErrorMode((int)mode);
            GC.SuppressFinalize(this);
        }

        public void Dispose()
        {
            SafeNativeMethods.SetErrorMode(_oldMode);
        }

        private static class SafeNativeMethods
        {
            [DllImport("kernel32.dll")]
            public static extern int SetErrorMode(int newMode);
        }
    }
}

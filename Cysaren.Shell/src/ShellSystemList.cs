using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Cysaren.Shell
{
    /// <summary>
    /// The host of a native shell view, whose list view window its items address.
    /// </summary>
    public class ShellSystemList : Control
    {
        /// <summary>
        /// The list view window of the hosted shell view, or IntPtr.Zero while none is hosted.
        /// </summary>
        public IntPtr ListViewHandle
        {
            get
            {
                if (!IsHandleCreated) return IntPtr.Zero;
                IntPtr view = FindWindowEx(Handle, IntPtr.Zero, "SHELLDLL_DefView", null);
                return view == IntPtr.Zero ? IntPtr.Zero : FindWindowEx(view, IntPtr.Zero, "SysListView32", null);
            }
        }

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);
    }
}

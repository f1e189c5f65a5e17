using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Cysaren.Shell.Tests
{
    public class ShellBrowserTests
    {
        /// <summary>
        /// A shell folder whose items are ordered by their addresses. As the shell's folders do, it
        /// returns the result of CompareIDs in the code of a success HRESULT; nothing else is asked
        /// of it.
        /// </summary>
        class AddressOrderedFolder : IShellFolder
        {
            public int CompareIDs(int lParam, IntPtr pidl1, IntPtr pidl2) { return (ushort)Math.Sign(pidl1.ToInt64().CompareTo(pidl2.ToInt64())); }

            public int ParseDisplayName(IntPtr hwnd, IntPtr pbc, string pszDisplayName, out uint pchEaten, out IntPtr ppidl, ref SFGAOF pdwAttributes) { throw new NotSupportedException(); }
            public int EnumObjects(IntPtr hwnd, SHCONTF grfFlags, out IEnumIDList ppenumIDList) { throw new NotSupportedException(); }
            public int BindToObject(IntPtr pidl, IntPtr pbc, Guid riid, out IShellFolder ppv) { throw new NotSupportedException(); }
            public int BindToStorage(IntPtr pidl, IntPtr pbc, Guid riid, out IntPtr ppv) { throw new NotSupportedException(); }
            public int CreateViewObject(IntPtr hwndOwner, Guid riid, out IntPtr ppv) { throw new NotSupportedException(); }
            public int GetAttributesOf(int cidl, ref IntPtr apidl, ref SFGAOF rgfInOut) { throw new NotSupportedException(); }
            public int GetUIObjectOf(IntPtr hwndOwner, int cidl, IntPtr[] apidl, ref Guid riid, int rgfReserved, out object ppv) { throw new NotSupportedException(); }
            public int GetDisplayNameOf(IntPtr pidl, SHGNO uFlags, out STRRET pName) { throw new NotSupportedException(); }
            public int SetNameOf(IntPtr hwnd, IntPtr pidl, string pszName, SHGNO uFlags, out IntPtr ppidlOut) { throw new NotSupportedException(); }
        }

        [Fact]
        public void ShellComparisonsKeepTheirSignAndSortInOrder()
        {
            ShellBrowser browser = new ShellBrowser("");
            FieldInfo folder = typeof(ShellBrowser).GetField("m_ShellFolder", BindingFlags.NonPublic | BindingFlags.Instance);
            folder.SetValue(browser, new AddressOrderedFolder());
            try
            {
                // The addresses stand for items of the folder; nothing reads through them.
                ItemIdList first = new ItemIdList(new IntPtr(16)), second = new ItemIdList(new IntPtr(32)), third = new ItemIdList(new IntPtr(48));
                Assert.True(browser.CompareIDs(first, second, 0) < 0);
                Assert.True(browser.CompareIDs(third, second, 0) > 0);
                Assert.Equal(0, browser.CompareIDs(second, second, 0));

                List<ItemIdList> items = new List<ItemIdList> { second, third, first };
                items.Sort((x, y) => browser.CompareIDs(x, y, 0));
                Assert.Equal(new long[] { 16, 32, 48 }, items.Select(item => item.Win32Ptr.ToInt64()));
            }
            finally
            {
                // The folder is no COM object, so the browser must not release it.
                folder.SetValue(browser, null);
                browser.Dispose();
            }
        }
    }
}

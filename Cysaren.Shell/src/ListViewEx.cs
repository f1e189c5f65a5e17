/*
 * Shows a sort arrow on a WinForms ListView column header and sets list-view item state flags, by
 * sending Win32 header and list-view messages through ShellApi.SendMessage. The header change
 * reads the column's current format, edits its flags, then writes it back.
 */
using System;
using System.Windows.Forms;


namespace Cysaren.Shell
{
    public static class ListViewEx
    {
        #region Header Methods
        public static void SetColumnBitmap(ListView listView, int colIndex, SortOrder sortOrder)
        {
            if (listView == null)
                throw new ArgumentNullException("listView");

            // Header handle
            IntPtr hHeader = ShellApi.SendMessage(listView.Handle,
                LVM.LVM_GETHEADER, 0, IntPtr.Zero);

            HDITEM hdItem = new HDITEM();
            // With only HDI_FORMAT in the mask, the get and set calls touch just fmt, so the
            // column's text and width are left as they are.
            hdItem.mask = HDIFLAGS.HDI_FORMAT;

            // Retrieve header item format
            ShellApi.SendMessage(hHeader, HDM.HDM_GETITEM,
                new IntPtr(colIndex), ref hdItem);

            hdItem.fmt |= HDIFLAGS.HDF_BITMAP_ON_RIGHT;

            // Each arrow case clears the opposite flag, so at most one arrow shows; SortOrder.None
            // clears both.
            switch (sortOrder)
            {
                case SortOrder.Ascending:
                    hdItem.fmt = (hdItem.fmt & ~HDIFLAGS.HDF_SORTDOWN) | HDIFLAGS.HDF_SORTUP;
                    break;
                case SortOrder.Descending:
                    hdItem.fmt = (hdItem.fmt & ~HDIFLAGS.HDF_SORTUP) | HDIFLAGS.HDF_SORTDOWN;
                    break;
                default:
                    hdItem.fmt &= ~(HDIFLAGS.HDF_SORTUP | HDIFLAGS.HDF_SORTDOWN);
                    break;
            }

            // Set header item data
            ShellApi.SendMessage(hHeader, HDM.HDM_SETITEM,
                new IntPtr(colIndex), ref hdItem);
        }
        #endregion Header Methods

        #region ListView Methods
        internal static void SetListViewItemState(IntPtr lvHandle, int index,
            LVIS stateMask, int state)
        {
            LVITEM lvItem = new LVITEM();
            lvItem.iItem = index;
            lvItem.mask = LVIF.LVIF_STATE;
            // Only the bits named in stateMask change; for example, a mask of the selected flag
            // with a state of 0 deselects the item.
            lvItem.stateMask = stateMask;
            lvItem.state = state;
            // For LVM_SETITEMSTATE, an index of -1 applies the state to every item.
            ShellApi.SendMessage(lvHandle, LVM.LVM_SETITEMSTATE, index, ref lvItem);
        }
        #endregion ListView Methods
    }
}

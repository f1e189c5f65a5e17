using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Cysaren.Shell
{
    /// <summary>
    /// Access to the system image list, which holds the icons of all shell objects. Icon numbers
    /// index that list; an instance stands for one of its sizes.
    /// </summary>
    public class SystemImageListHelper
    {
        private const int ILD_TRANSPARENT = 0x0001;
        private const int TVSIL_NORMAL = 0;
        private const uint FILE_ATTRIBUTE_DIRECTORY = 0x10;
        private const uint FILE_ATTRIBUTE_NORMAL = 0x80;

        private readonly SystemImageListSize m_Size;

        public SystemImageListHelper(SystemImageListSize p_Size)
        {
            m_Size = p_Size;
        }

        /// <summary>
        /// The handle of this size of the system image list.
        /// </summary>
        internal IntPtr Handle
        {
            get { return GetHandle(m_Size == SystemImageListSize.SmallIcons ? SHIL.SHIL_SMALL : SHIL.SHIL_LARGE); }
        }

        private static IntPtr GetHandle(SHIL p_Size)
        {
            IntPtr imageList;
            Marshal.ThrowExceptionForHR(ShellApi.SHGetImageList(p_Size, ShellApi.IID_IImageList, out imageList));
            return imageList;
        }

        /// <summary>
        /// Gives the list view this size of the system image list, as its small or normal list.
        /// </summary>
        internal void AttachTo(ListView p_ListView)
        {
            LVSIL list = m_Size == SystemImageListSize.SmallIcons ? LVSIL.LVSIL_SMALL : LVSIL.LVSIL_NORMAL;
            ShellApi.SendMessage(p_ListView.Handle, LVM.LVM_SETIMAGELIST, (int)list, Handle);
        }

        /// <summary>
        /// Gives the tree view this size of the system image list for its nodes.
        /// </summary>
        internal void AttachTo(TreeView p_TreeView)
        {
            ShellApi.SendMessage(p_TreeView.Handle, TVM.TVM_SETIMAGELIST, TVSIL_NORMAL, Handle);
        }

        /// <summary>
        /// Draws an icon of this size at a point of a device context.
        /// </summary>
        internal void Draw(Graphics p_Graphics, int p_Index, int p_X, int p_Y)
        {
            IntPtr hdc = p_Graphics.GetHdc();
            try
            {
                ShellApi.ImageList_Draw(Handle, p_Index, hdc, p_X, p_Y, ILD_TRANSPARENT);
            }
            finally
            {
                p_Graphics.ReleaseHdc(hdc);
            }
        }

        public static int GetIndexFromItemIdList(ItemIdList p_ItemIdList, bool p_Selected, SystemImageListSize p_Size)
        {
            SHGFI flags = SHGFI.SHGFI_PIDL | SHGFI.SHGFI_SYSICONINDEX | SizeFlag(p_Size);
            if (p_Selected) flags |= SHGFI.SHGFI_OPENICON;
            SHFILEINFO info = new SHFILEINFO();
            ShellApi.SHGetFileInfo(p_ItemIdList.Win32Ptr, 0, ref info, Marshal.SizeOf(info), flags);
            return info.iIcon;
        }

        /// <summary>
        /// The icon of a file of no known type.
        /// </summary>
        public static int GetFileDefaultIconNumber()
        {
            return GetIndexFromAttributes("file", FILE_ATTRIBUTE_NORMAL, SHGFI.SHGFI_SMALLICON);
        }

        public static int GetFolderIconNumber(bool p_Open, SystemImageListSize p_Size)
        {
            return GetIndexFromAttributes("folder", FILE_ATTRIBUTE_DIRECTORY, SizeFlag(p_Size) | (p_Open ? SHGFI.SHGFI_OPENICON : 0));
        }

        /// <summary>
        /// The icon for a path from its name alone, so it also serves paths that no longer exist.
        /// </summary>
        public static int GetIndexFromPath(string p_Path)
        {
            return GetIndexFromAttributes(p_Path, Directory.Exists(p_Path) ? FILE_ATTRIBUTE_DIRECTORY : FILE_ATTRIBUTE_NORMAL, SHGFI.SHGFI_SMALLICON);
        }

        private static int GetIndexFromAttributes(string p_Name, uint p_Attributes, SHGFI p_Flags)
        {
            SHFILEINFO info = new SHFILEINFO();
            ShellApi.SHGetFileInfo(p_Name, p_Attributes, ref info, Marshal.SizeOf(info), SHGFI.SHGFI_SYSICONINDEX | SHGFI.SHGFI_USEFILEATTRIBUTES | p_Flags);
            return info.iIcon;
        }

        private static SHGFI SizeFlag(SystemImageListSize p_Size)
        {
            return p_Size == SystemImageListSize.SmallIcons ? SHGFI.SHGFI_SMALLICON : SHGFI.SHGFI_LARGEICON;
        }

        /// <summary>
        /// The icon centred on a bitmap of the given size, framed in the border colour; the extra
        /// large icons are used when asked for.
        /// </summary>
        public Bitmap GetIconAsBitmap(int p_Index, Size p_Size, Color p_BorderColor, bool p_ExtraLarge)
        {
            IntPtr imageList = p_ExtraLarge ? GetHandle(SHIL.SHIL_EXTRALARGE) : Handle;
            IntPtr icon = ShellApi.ImageList_GetIcon(imageList, p_Index, ILD_TRANSPARENT);
            Bitmap bitmap = new Bitmap(p_Size.Width, p_Size.Height);
            try
            {
                using (Bitmap iconBitmap = Icon.FromHandle(icon).ToBitmap())
                using (Graphics graphics = Graphics.FromImage(bitmap))
                using (Pen pen = new Pen(p_BorderColor))
                {
                    graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    graphics.DrawImage(iconBitmap, (p_Size.Width - iconBitmap.Width) / 2, (p_Size.Height - iconBitmap.Height) / 2, iconBitmap.Width, iconBitmap.Height);
                    graphics.DrawRectangle(pen, 0, 0, p_Size.Width - 1, p_Size.Height - 1);
                }
            }
            finally
            {
                ShellApi.DestroyIcon(icon);
            }
            return bitmap;
        }
    }
}

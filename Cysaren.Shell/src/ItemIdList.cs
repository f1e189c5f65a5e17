using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Cysaren.Shell
{
    /// <summary>
    /// Wraps a shell item id list (PIDL): a run of entries, each led by its two-byte size, ended by
    /// a size of 0. The list owns its memory, allocated with CoTaskMemAlloc as the shell does, and
    /// Dispose frees it. Splitting, joining and comparing lists is done on the bytes; only names,
    /// paths and special folders are asked of the shell. The desktop, root of the namespace, is the
    /// empty list.
    /// </summary>
    public class ItemIdList : IDisposable, IComparable
    {
        private IntPtr m_Ptr;

        private static ItemIdList[] m_SpecialFolders;

        /// <summary>
        /// Creates an invalid list, which stands for no object.
        /// </summary>
        public ItemIdList()
        {
        }

        /// <summary>
        /// Throws DirectoryNotFoundException when the special folder does not exist on this
        /// machine.
        /// </summary>
        public ItemIdList(ShellFolder p_ShellFolder)
        {
            if (p_ShellFolder == ShellFolder.Desktop)
            {
                m_Ptr = Allocate(new List<byte[]>());
                return;
            }
            int result = ShellApi.SHGetSpecialFolderLocation(IntPtr.Zero, p_ShellFolder, out m_Ptr);
            if (ShellApi.Failed(result) || m_Ptr == IntPtr.Zero)
            {
                m_Ptr = IntPtr.Zero;
                throw new DirectoryNotFoundException(p_ShellFolder + ": " + ShellApi.GetErrorMessageText(result));
            }
        }

        /// <summary>
        /// Parses a path or shell parsing name; the list is invalid when the shell cannot parse it.
        /// The empty path is the desktop.
        /// </summary>
        public ItemIdList(string p_Path)
        {
            if (string.IsNullOrEmpty(p_Path))
            {
                m_Ptr = Allocate(new List<byte[]>());
                return;
            }
            SFGAOF attributes;
            if (ShellApi.Failed(ShellApi.SHParseDisplayName(p_Path, IntPtr.Zero, out m_Ptr, 0, out attributes)))
            {
                m_Ptr = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Takes over a list allocated by the shell or by CopyItemIdList; Dispose frees it.
        /// </summary>
        public ItemIdList(IntPtr p_ItemIdList)
        {
            m_Ptr = p_ItemIdList;
        }

        public ItemIdList(ItemIdList p_ItemIdList)
        {
            m_Ptr = p_ItemIdList == null ? IntPtr.Zero : CopyItemIdList(p_ItemIdList.Win32Ptr);
        }

        /// <summary>
        /// Parses a name relative to a folder; the list is invalid when the folder cannot parse it.
        /// </summary>
        internal ItemIdList(IShellFolder p_ShellFolder, string p_RelativeName)
        {
            uint eaten;
            SFGAOF attributes = 0;
            if (ShellApi.Failed(p_ShellFolder.ParseDisplayName(IntPtr.Zero, IntPtr.Zero, p_RelativeName, out eaten, out m_Ptr, ref attributes)))
            {
                m_Ptr = IntPtr.Zero;
            }
        }

        public void Dispose()
        {
            if (m_Ptr != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(m_Ptr);
                m_Ptr = IntPtr.Zero;
            }
        }

        public bool IsInvalid
        {
            get { return m_Ptr == IntPtr.Zero; }
        }

        public IntPtr Win32Ptr
        {
            get { return m_Ptr; }
        }

        /// <summary>
        /// The number of entries; 0 for the desktop and for an invalid list.
        /// </summary>
        public int Count
        {
            get { return ReadIds(m_Ptr).Count; }
        }

        /// <summary>
        /// The file system path, or "" for an object outside the file system.
        /// </summary>
        public string Path
        {
            get
            {
                StringBuilder path = new StringBuilder(260);
                return ShellApi.SHGetPathFromIDList(m_Ptr, path) ? path.ToString() : "";
            }
        }

        /// <summary>
        /// The name the shell displays for the object.
        /// </summary>
        public string Caption
        {
            get
            {
                SHFILEINFO info = new SHFILEINFO();
                ShellApi.SHGetFileInfo(m_Ptr, 0, ref info, Marshal.SizeOf(info), SHGFI.SHGFI_DISPLAYNAME | SHGFI.SHGFI_PIDL);
                return info.szDisplayName;
            }
        }

        /// <summary>
        /// The special folder this list is, or ShellFolder.Unknown.
        /// </summary>
        public ShellFolder SpecialFolder
        {
            get
            {
                if (IsInvalid) return ShellFolder.Unknown;
                if (Count == 0) return ShellFolder.Desktop;
                foreach (ItemIdList folder in SpecialFolders)
                {
                    if (Equals(folder)) return folder.m_SpecialFolder;
                }
                return ShellFolder.Unknown;
            }
        }

        private ShellFolder m_SpecialFolder = ShellFolder.Unknown;

        /// <summary>
        /// The lists of the special folders that exist on this machine, read once.
        /// </summary>
        private static ItemIdList[] SpecialFolders
        {
            get
            {
                if (m_SpecialFolders == null)
                {
                    List<ItemIdList> folders = new List<ItemIdList>();
                    foreach (ShellFolder folder in Enum.GetValues(typeof(ShellFolder)))
                    {
                        if (folder == ShellFolder.Desktop || folder == ShellFolder.Unknown) continue;
                        IntPtr pidl;
                        if (ShellApi.Succeeded(ShellApi.SHGetSpecialFolderLocation(IntPtr.Zero, folder, out pidl)) && pidl != IntPtr.Zero)
                        {
                            folders.Add(new ItemIdList(pidl) { m_SpecialFolder = folder });
                        }
                    }
                    m_SpecialFolders = folders.ToArray();
                }
                return m_SpecialFolders;
            }
        }

        public bool IsSpecialFolder(ShellFolder p_ShellFolder)
        {
            return SpecialFolder == p_ShellFolder;
        }

        /// <summary>
        /// True for objects below the network neighbourhood, such as servers and UNC paths.
        /// </summary>
        public bool IsInNetwork
        {
            get
            {
                if (Count == 0) return false;
                foreach (ItemIdList folder in SpecialFolders)
                {
                    if (folder.m_SpecialFolder == ShellFolder.Network) return GetPart(0, 1).Equals(folder.GetPart(0, 1));
                }
                return false;
            }
        }

        public bool IsRootOfNamespace
        {
            get { return !IsInvalid && Count == 0; }
        }

        /// <summary>
        /// This list followed by p_ItemIdList; an invalid or missing second list adds nothing.
        /// </summary>
        public ItemIdList Concat(ItemIdList p_ItemIdList)
        {
            return ConcatRelativeIdList(p_ItemIdList == null ? IntPtr.Zero : p_ItemIdList.Win32Ptr);
        }

        public ItemIdList ConcatRelativeIdList(IntPtr p_RelativeIdList)
        {
            List<byte[]> ids = ReadIds(m_Ptr);
            ids.AddRange(ReadIds(p_RelativeIdList));
            return new ItemIdList(Allocate(ids));
        }

        /// <summary>
        /// Copies a whole list into new memory; IntPtr.Zero stays IntPtr.Zero.
        /// </summary>
        public static IntPtr CopyItemIdList(IntPtr p_ItemIdList)
        {
            return p_ItemIdList == IntPtr.Zero ? IntPtr.Zero : Allocate(ReadIds(p_ItemIdList));
        }

        /// <summary>
        /// The p_Count entries from p_Start on; a count of 0 gives the desktop.
        /// </summary>
        public ItemIdList GetPart(int p_Start, int p_Count)
        {
            return new ItemIdList(Allocate(ReadIds(m_Ptr).GetRange(p_Start, p_Count)));
        }

        /// <summary>
        /// The last entry, which is the object relative to its parent folder.
        /// </summary>
        public ItemIdList LastPart()
        {
            int count = Count;
            return count == 0 ? GetPart(0, 0) : GetPart(count - 1, 1);
        }

        /// <summary>
        /// Lists are equal when their bytes are; two invalid lists are equal too.
        /// </summary>
        public override bool Equals(object obj)
        {
            ItemIdList other = obj as ItemIdList;
            if (other == null) return false;
            if (IsInvalid || other.IsInvalid) return IsInvalid == other.IsInvalid;
            return CompareTo(other) == 0;
        }

        public override int GetHashCode()
        {
            int hash = 17;
            foreach (byte[] id in ReadIds(m_Ptr))
            {
                foreach (byte b in id) hash = hash * 31 + b;
            }
            return hash;
        }

        /// <summary>
        /// Orders lists by their bytes, so lists of the same parent sort by their entries.
        /// </summary>
        public int CompareTo(object obj)
        {
            ItemIdList other = obj as ItemIdList;
            if (other == null) return 1;
            byte[] mine = Flatten(ReadIds(m_Ptr));
            byte[] theirs = Flatten(ReadIds(other.m_Ptr));
            for (int i = 0; i < mine.Length && i < theirs.Length; i++)
            {
                if (mine[i] != theirs[i]) return mine[i].CompareTo(theirs[i]);
            }
            return mine.Length.CompareTo(theirs.Length);
        }

        private static List<byte[]> ReadIds(IntPtr p_ItemIdList)
        {
            List<byte[]> ids = new List<byte[]>();
            if (p_ItemIdList == IntPtr.Zero) return ids;
            int size;
            for (int offset = 0; (size = (ushort)Marshal.ReadInt16(p_ItemIdList, offset)) != 0; offset += size)
            {
                byte[] id = new byte[size];
                Marshal.Copy(IntPtr.Add(p_ItemIdList, offset), id, 0, size);
                ids.Add(id);
            }
            return ids;
        }

        private static byte[] Flatten(List<byte[]> p_Ids)
        {
            List<byte> bytes = new List<byte>();
            foreach (byte[] id in p_Ids) bytes.AddRange(id);
            return bytes.ToArray();
        }

        private static IntPtr Allocate(List<byte[]> p_Ids)
        {
            byte[] bytes = Flatten(p_Ids);
            IntPtr pidl = Marshal.AllocCoTaskMem(bytes.Length + 2);
            Marshal.Copy(bytes, 0, pidl, bytes.Length);
            Marshal.WriteInt16(pidl, bytes.Length, 0);
            return pidl;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;

namespace Cysaren.Shell
{
    /// <summary>
    /// A list of paths that keeps one object beside each path, and the path helpers the controls
    /// share. Changing raises Changing before and Change after every change of the list. Paths are
    /// compared without regard to case, as Windows does.
    /// </summary>
    public class PathCollection
    {
        /// <summary>
        /// The prefix of a UNC path.
        /// </summary>
        public const string DOUBLE_SLASH = @"\\";

        public delegate void GetFolderSizeCallback(string p_Path, long p_Size, int p_FileCount, int p_FolderCount, object p_State);

        private readonly List<string> m_Paths = new List<string>();
        private readonly List<object> m_Objects = new List<object>();

        public event EventHandler Change;
        public event EventHandler Changing;

        public PathCollection()
        {
        }

        public PathCollection(StringCollection p_Paths)
        {
            foreach (string path in p_Paths) Add(path);
        }

        public PathCollection(string p_Path)
        {
            Add(p_Path);
        }

        public int Count
        {
            get { return m_Paths.Count; }
        }

        public string this[int p_Index]
        {
            get { return m_Paths[p_Index]; }
        }

        public int Add(string p_Path)
        {
            OnChanging();
            m_Paths.Add(p_Path);
            m_Objects.Add(null);
            OnChange();
            return m_Paths.Count - 1;
        }

        public void Delete(int p_Index)
        {
            OnChanging();
            m_Paths.RemoveAt(p_Index);
            m_Objects.RemoveAt(p_Index);
            OnChange();
        }

        public void Clear()
        {
            OnChanging();
            m_Paths.Clear();
            m_Objects.Clear();
            OnChange();
        }

        public object Objects(int p_Index)
        {
            return m_Objects[p_Index];
        }

        public void Update(int p_Index, object p_Object)
        {
            OnChanging();
            m_Objects[p_Index] = p_Object;
            OnChange();
        }

        private void OnChanging()
        {
            if (Changing != null) Changing(this, EventArgs.Empty);
        }

        private void OnChange()
        {
            if (Change != null) Change(this, EventArgs.Empty);
        }

        #region Path helpers

        public static string IncludeTrailingPathDelimiter(string p_Path)
        {
            if (string.IsNullOrEmpty(p_Path)) return "";
            return p_Path.EndsWith(Path.DirectorySeparatorChar.ToString()) ? p_Path : p_Path + Path.DirectorySeparatorChar;
        }

        public static string ExcludeTrailingPathDelimiter(string p_Path)
        {
            if (string.IsNullOrEmpty(p_Path)) return "";
            return p_Path.EndsWith(Path.DirectorySeparatorChar.ToString()) ? p_Path.Substring(0, p_Path.Length - 1) : p_Path;
        }

        /// <summary>
        /// Paths are the same when they differ only in case or in a trailing separator.
        /// </summary>
        public static bool SamePath(string p_Path1, string p_Path2)
        {
            return string.Equals(ExcludeTrailingPathDelimiter(p_Path1), ExcludeTrailingPathDelimiter(p_Path2), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A drive letter with a colon, with or without the separator, such as "C:" or "C:\".
        /// </summary>
        public static bool IsDrive(string p_Path)
        {
            if (string.IsNullOrEmpty(p_Path) || p_Path.Length < 2 || p_Path.Length > 3) return false;
            return char.IsLetter(p_Path[0]) && p_Path[1] == ':' && (p_Path.Length == 2 || p_Path[2] == Path.DirectorySeparatorChar);
        }

        public static bool IsUNCPath(string p_Path)
        {
            return p_Path != null && p_Path.StartsWith(DOUBLE_SLASH);
        }

        /// <summary>
        /// The server of a UNC path, as "server" for "\\server\share\folder"; null when the path is
        /// no UNC path.
        /// </summary>
        public static string GetDomainFromUNCPath(string p_Path)
        {
            if (!IsUNCPath(p_Path)) return null;
            string server = p_Path.Substring(DOUBLE_SLASH.Length);
            int end = server.IndexOf('\\');
            return end < 0 ? server : server.Substring(0, end);
        }

        /// <summary>
        /// A trailing "*" stands for the folder itself, as in "C:\A\*".
        /// </summary>
        public static bool FileOrFolderExists(string p_Path)
        {
            return File.Exists(p_Path) || (p_Path != null && Directory.Exists(p_Path.TrimEnd('*')));
        }

        /// <summary>
        /// The folder that holds the path; null for a root.
        /// </summary>
        public static string GetParentPathFromPath(string p_Path)
        {
            string path = ExcludeTrailingPathDelimiter(p_Path);
            return path.Length == 0 ? null : Path.GetDirectoryName(path);
        }

        /// <summary>
        /// True when p_SubPath lies below p_Parent. A trailing "*" on either stands for the folder
        /// itself, so "C:\A\B\*" lies below "C:\A\*" but not below itself.
        /// </summary>
        public static bool IsSubPathOf(string p_Parent, string p_SubPath)
        {
            if (string.IsNullOrEmpty(p_Parent) || string.IsNullOrEmpty(p_SubPath)) return false;
            string parent = IncludeTrailingPathDelimiter(p_Parent.TrimEnd('*'));
            string sub = p_SubPath.TrimEnd('*');
            return sub.Length > parent.Length && sub.StartsWith(parent, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Sums the files below a folder, in all its subfolders, and reports the size, the number
        /// of files and the number of folders, the folder itself counted, to the callback before it
        /// returns.
        /// </summary>
        public static void GetFolderSize(string p_Path, GetFolderSizeCallback p_Callback, object p_State)
        {
            long size = 0;
            int fileCount = 0, folderCount = 0;
            Stack<string> folders = new Stack<string>();
            folders.Push(p_Path);
            while (folders.Count > 0)
            {
                string folder = folders.Pop();
                folderCount++;
                foreach (string file in Directory.GetFiles(folder))
                {
                    size += new FileInfo(file).Length;
                    fileCount++;
                }
                foreach (string subFolder in Directory.GetDirectories(folder)) folders.Push(subFolder);
            }
            p_Callback(p_Path, size, fileCount, folderCount, p_State);
        }

        #endregion
    }
}

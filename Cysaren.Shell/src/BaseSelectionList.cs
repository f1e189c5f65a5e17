using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;

namespace Cysaren.Shell
{
    /// <summary>
    /// The selected paths, in the order they were added, compared without regard to case, with the
    /// size, file count and folder count of what they hold. Subclasses decide how a path enters and
    /// leaves the selection; AddPath and Delete change the list alone.
    /// </summary>
    public abstract class BaseSelectionList : NameObjectCollectionBase
    {
        private bool m_CalculateSelectedFiles;
        private long m_Size;
        private int m_FileCount;
        private int m_FolderCount;

        protected abstract void CalculateAndUpdateSize(string p_Path, bool p_Subtract);

        protected abstract CheckState PathSelected(string p_Path, out bool p_IsSubItemOf);

        public abstract void AddPathToSelection(string p_Path);

        public abstract void RemovePathFromSelection(string p_Path);

        protected abstract string CompletePathSelected(string p_Path);

        public bool Contains(string p_Path)
        {
            return p_Path != null && BaseGet(p_Path) != null;
        }

        public string this[int p_Index]
        {
            get { return BaseGetKey(p_Index); }
        }

        public int IndexOf(string p_Path)
        {
            for (int i = 0; i < Count; i++)
            {
                if (string.Equals(BaseGetKey(i), p_Path, StringComparison.OrdinalIgnoreCase)) return i;
            }
            return -1;
        }

        protected void AddPath(string p_Path)
        {
            if (!Contains(p_Path)) BaseAdd(p_Path, p_Path);
        }

        protected void Delete(int p_Index)
        {
            BaseRemoveAt(p_Index);
        }

        public new IEnumerator<string> GetEnumerator()
        {
            for (int i = 0; i < Count; i++) yield return BaseGetKey(i);
        }

        /// <summary>
        /// When set, Size, FileCount and FolderCount are kept up to date; sizing a folder walks
        /// all that lies below it.
        /// </summary>
        public bool CalculateSelectedFiles
        {
            get { return m_CalculateSelectedFiles; }
            set { m_CalculateSelectedFiles = value; }
        }

        public long Size
        {
            get { return m_Size; }
            protected set { m_Size = value; }
        }

        public int FileCount
        {
            get { return m_FileCount; }
            protected set { m_FileCount = value; }
        }

        public int FolderCount
        {
            get { return m_FolderCount; }
            protected set { m_FolderCount = value; }
        }
    }

    /// <summary>
    /// The files of a selection: a selected file itself, and every file below a selected folder.
    /// </summary>
    public class FileEnumerator : IEnumerable<string>
    {
        private readonly PathSelectionList m_SelectionList;

        public FileEnumerator(PathSelectionList p_SelectionList)
        {
            m_SelectionList = p_SelectionList;
        }

        public IEnumerator<string> GetEnumerator()
        {
            foreach (string path in m_SelectionList)
            {
                if (path.EndsWith("*"))
                {
                    foreach (string file in Directory.GetFiles(path.TrimEnd('*'), "*", SearchOption.AllDirectories)) yield return file;
                }
                else if (File.Exists(path))
                {
                    yield return path;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

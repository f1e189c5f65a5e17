/*
 * Keeps a list of selected file system paths and reports each path as checked, partly checked
 * (grayed) or unchecked. A folder's whole contents are stored as one wildcard entry ending in
 * "\*", and single files as plain paths. Adding a path resolves links, normalises it and drops
 * entries it now covers, then climbs the tree, merging a folder whose every entry is selected into
 * one wildcard. Removing an item covered by an ancestor wildcard expands that ancestor into
 * explicit sibling entries. Size and counts follow each add and delete, and SelectionChanged fires
 * once per outermost BeginUpdate/EndUpdate pair.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.ComponentModel;


namespace Cysaren.Shell
{
    /// <summary>
    /// Enumerating the list yields the stored entries as strings, which GetCheckState and the local
    /// and UNC properties scan one by one.
    /// </summary>
    public class PathSelectionList : BaseSelectionList, IEnumerable<string>
    {
        /// <summary>
        /// Nesting depth of BeginUpdate calls; SelectionChanged waits until it drops back to zero.
        /// </summary>
        int m_UpdateCounter;

        /// <summary>
        /// When true, a folder holding a target.lnk file is replaced by the link's target before it
        /// is checked, added or removed; when false, PathSelected reports None for such folders.
        /// </summary>
        bool m_HandleShellLinks = true;

        /// <summary>
        /// Backing delegate for CompletedSizeCalculation; the public event's accessors combine and
        /// remove handlers on it.
        /// </summary>
        private event EventHandler CompletedSizeCalculationEvent;

        private event EventHandler SelectionChangedEvent;


        // Methods

        protected static bool FormatSelectionPath(ref string p_Path)
        {
            if (string.IsNullOrEmpty(p_Path))
            {
                throw new ArgumentNullException("p_Path");
            }
            // Dot entries are rejected without touching the disk, so callers get false rather than
            // a wildcard for the current or parent folder.
            if ((p_Path.Length == 0) || (p_Path == ".") || (p_Path == ".."))
            {
                return false;
            }
            // Stars are stripped first so a wildcard entry is re-derived: "C:\Data\*" becomes
            // "C:\Data", is found as a folder and comes back as "C:\Data\*". A file path is left
            // as it is, and a path that exists as neither returns false with its stars removed.
            p_Path = p_Path.TrimEnd(new char[] { '*' });
            bool bIsFile = File.Exists(p_Path);
            bool bIsFolder = !bIsFile && Directory.Exists(p_Path);
            if (bIsFolder)
            {
                p_Path = PathCollection.IncludeTrailingPathDelimiter(p_Path) + "*";
            }
            return (bIsFile || bIsFolder);
        }

        /// <summary>
        /// True when the path itself is listed or when a wildcard entry for any folder above it is,
        /// found by moving up one parent per recursive call.
        /// </summary>
        protected bool IsItemFullSelected(string p_Path)
        {
            if (string.IsNullOrEmpty(p_Path))
            {
                throw new ArgumentNullException("p_Path");
            }
            if (Contains(p_Path))
            {
                return true;
            }
            string m_Path;
            // Wildcard and UNC paths first lose their star and trailing separator, so
            // "C:\Data\Sub\*" is reduced to "C:\Data\Sub" and the wildcard of its parent is tested
            // next.
            if (p_Path.EndsWith("*") || PathCollection.IsUNCPath(p_Path))
            {
                m_Path = p_Path.TrimEnd(new char[] { '*' })
                               .TrimEnd(new char[] { Path.DirectorySeparatorChar });
                if (string.IsNullOrEmpty(m_Path))
                {
                    return false;
                }
                m_Path = PathCollection.GetParentPathFromPath(m_Path);
                // An empty result at either step means there is nothing further up, so the item is
                // not covered.
                if (string.IsNullOrEmpty(m_Path))
                {
                    return false;
                }
                m_Path = string.Concat(PathCollection.IncludeTrailingPathDelimiter(m_Path), '*');
            }
            else
            {
                // A plain file path goes straight to its parent folder's wildcard entry.
                m_Path = string.Concat(
                                PathCollection.IncludeTrailingPathDelimiter(
                                        PathCollection.GetParentPathFromPath(p_Path)), '*');
            }
            // The SamePath check ends the recursion when the computed parent is the path already
            // being tested, which keeps a top-level path from recursing on itself.
            if (!PathCollection.SamePath(m_Path, p_Path) && IsItemFullSelected(m_Path))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checked covers both a listed path and one under a listed wildcard; bIsSubItemOf tells
        /// those apart so removal knows whether an ancestor must be expanded.
        /// </summary>
        protected CheckState GetCheckState(string p_Path, ref bool bIsSubItemOf)
        {
            if (string.IsNullOrEmpty(p_Path))
            {
                throw new ArgumentNullException("p_Path");
            }
            bIsSubItemOf = false;
            if (Contains(p_Path))
            {
                return CheckState.Checked;
            }
            if (IsItemFullSelected(p_Path))
            {
                bIsSubItemOf = true;
                return CheckState.Checked;
            }
            // Grayed when some listed entry lies beneath p_Path, meaning the folder is only partly
            // selected; this scans every entry.
            foreach (string m_Path in this)
            {
                if (PathCollection.IsSubPathOf(p_Path, m_Path))
                {
                    return CheckState.Grayed;
                }
            }
            return CheckState.UnChecked;
        }

        /// <summary>
        /// Deletes every entry below p_Path and subtracts each one's size through DeleteEntry; the
        /// trailing star is dropped so a wildcard folder path matches its descendants.
        /// </summary>
        protected void RemoveSubFolders(string p_Path)
        {
            if (string.IsNullOrEmpty(p_Path))
            {
                return;
            }
            p_Path = p_Path.TrimEnd(new char[] { '*' });
            // Walking backwards keeps the indices still to be visited valid after each deletion.
            for (int i = Count - 1; i >= 0; i--)
            {
                if (PathCollection.IsSubPathOf(p_Path, this[i]))
                {
                    DeleteEntry(i);
                }
            }
        }

        /// <summary>
        /// Folders, given as wildcard entries or existing directories, are totalled by
        /// PathCollection.GetFolderSize, which reports back through GetFolderSizeCB with p_Subtract
        /// as its state. Single files change Size and FileCount directly by their length, and only
        /// the folder route raises CompletedSizeCalculation. Nothing is counted while
        /// CalculateSelectedFiles is false.
        /// </summary>
        protected override void CalculateAndUpdateSize(string p_Path, bool p_Subtract)
        {
            if (string.IsNullOrEmpty(p_Path))
            {
                throw new ArgumentNullException("p_Path");
            }
            if (!CalculateSelectedFiles)
            {
                return;
            }
            if (p_Path.EndsWith("*") || Directory.Exists(p_Path))
            {
                PathCollection.GetFolderSize(
                            p_Path.TrimEnd(new char[] { '*' }), 
                            new PathCollection.GetFolderSizeCallback(GetFolderSizeCB), p_Subtract);
            }
            else if (p_Subtract)
            {
                base.FileCount--;
                Size -= new FileInfo(p_Path).Length;
            }
            else
            {
                base.FileCount++;
                Size += new FileInfo(p_Path).Length;
            }
        }

        protected void GetFolderSizeCB(
                                    string p_Path, long p_Size, int p_FileCount, int p_FolderCount, object p_State)
        {
            // The state object is the boxed p_Subtract handed to GetFolderSize, so it must be a
            // bool.
            bool m_Subtract = (bool)p_State;
            if (m_Subtract)
            {
                Size -= p_Size;
                base.FileCount -= p_FileCount;
                base.FolderCount -= p_FolderCount;
            }
            else
            {
                Size += p_Size;
                base.FileCount += p_FileCount;
                base.FolderCount += p_FolderCount;
            }
            // Raised after each folder's totals are applied, not for single-file changes.
            OnCompletedSizeCalculation();
        }

        protected void OnCompletedSizeCalculation()
        {
            if (CompletedSizeCalculationEvent != null)
            {
                CompletedSizeCalculationEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// Replaces a wildcard-covered folder with explicit entries. Every subfolder (as "sub\*")
        /// and file of p_Path except p_ExcludeFolder is added, and while the parent is also fully
        /// selected the same is done one level up, excluding p_Path. It returns the highest folder
        /// expanded, whose wildcard entry the caller deletes. AddPath is used, so sizes are not
        /// recounted.
        /// </summary>
        protected string AddAllExclude(string p_Path, string p_ExcludeFolder)
        {
            foreach (string m_Folder in Directory.GetDirectories(p_Path))
            {
                if (!PathCollection.SamePath(m_Folder, p_ExcludeFolder))
                {
                    AddPath(string.Concat(
                                    PathCollection.IncludeTrailingPathDelimiter(m_Folder), '*'));
                }
            }
            foreach (string m_File in Directory.GetFiles(p_Path))
            {
                if (!PathCollection.SamePath(m_File, p_ExcludeFolder))
                {
                    AddPath(m_File);
                }
            }
            // Example: with "C:\Data\*" listed, excluding "C:\Data\Sub\x.txt" starts at
            // C:\Data\Sub and adds x.txt's siblings. It then finds C:\Data checked, adds Sub's
            // siblings there, and returns C:\Data if nothing above it is checked.
            if (IsPathSelected(PathCollection.GetParentPathFromPath(p_Path)) == CheckState.Checked)
            {
                return AddAllExclude(PathCollection.GetParentPathFromPath(p_Path), p_Path);
            }
            return p_Path;
        }

        /// <summary>
        /// True when sFQPath is listed plainly or as a wildcard, or is a folder whose every entry
        /// passes the same test recursively; an empty folder counts as complete because the loop
        /// finds nothing to reject.
        /// </summary>
        protected bool CompleteChildPathSelected(string sFQPath)
        {
            if (string.IsNullOrEmpty(sFQPath))
            {
                return false;
            }
            sFQPath = PathCollection.ExcludeTrailingPathDelimiter(sFQPath);
            if (Contains(sFQPath) || 
                Contains(string.Concat(sFQPath, Path.DirectorySeparatorChar, '*')))
            {
                return true;
            }
            // An unlisted file cannot be complete.
            if (File.Exists(sFQPath))
            {
                return false;
            }
            try
            {
                foreach (string m_Path in Directory.GetFileSystemEntries(sFQPath))
                {
                    if (!CompleteChildPathSelected(m_Path))
                    {
                        return false;
                    }
                }
            }
            catch (SystemException) 
            {
                // Any I/O or access error while listing counts as not selected rather than
                // propagating.
                return false;
            }
            return true;
        }

        /// <summary>
        /// None means the path is empty, missing on disk, or a link folder while link handling is
        /// off; otherwise the path is put into its stored form so Contains can match it.
        /// </summary>
        protected override CheckState PathSelected(string Path, out bool bIsSubItemOf)
        {
            bIsSubItemOf = false;
            if (string.IsNullOrEmpty(Path) || !PathCollection.FileOrFolderExists(Path))
            {
                return CheckState.None;
            }
            if (IsLinkedPath(Path))
            {
                if (!m_HandleShellLinks)
                {
                    return CheckState.None;
                }
                Path = ShellApi.GetLinkTarget(Path);
            }
            if (string.IsNullOrEmpty(Path))
            {
                return CheckState.None;
            }
            // Only the rewrite matters here: a folder becomes its wildcard form, matching how
            // entries are stored.
            FormatSelectionPath(ref Path);
            return GetCheckState(Path, ref bIsSubItemOf);
        }

        [DescriptionAttribute("Returns the CheckState for the passed path.")]
        public CheckState IsPathSelected(string aPath)
        {
            bool bIsSubItemOf = false;
            return PathSelected(aPath, out bIsSubItemOf);
        }

        /// <summary>
        /// Virtual shell folders have no file system path. Drives and Desktop show grayed when any
        /// drive-letter entry exists, and Network when any UNC entry exists; otherwise they show
        /// None.
        /// </summary>
        internal CheckState IsItemIDListSelected(ItemIdList aPIDL)
        {
            switch (aPIDL.SpecialFolder)
            {
                case ShellFolder.Drives:
                    return IsLocalPathSelected ? CheckState.Grayed : CheckState.None;

                case ShellFolder.Network:
                    return IsUNCPathSelected ? CheckState.Grayed : CheckState.None;

                case ShellFolder.Desktop:
                    return IsLocalPathSelected ? CheckState.Grayed : CheckState.None;
            }
            string path = aPIDL.Path;
            bool bIsSubItemOf = false;
            // An item whose id list yields no path is reported as None.
            return ((path == null) ? CheckState.None : PathSelected(path, out bIsSubItemOf));
        }

        /// <summary>
        /// A folder counts as a link when it contains a file named target.lnk. For a wildcard entry
        /// only the star is dropped, so "C:\X\*" checks "C:\X\target.lnk"; otherwise a separator is
        /// appended first.
        /// </summary>
        protected static bool IsLinkedPath(string sFQPath)
        {
            if (string.IsNullOrEmpty(sFQPath))
            {
                throw new ArgumentNullException("sFQPath");
            }
            string m_Path = "";
            if ((sFQPath.Length > 0) && sFQPath.EndsWith("*"))
            {
                m_Path = sFQPath.Substring(0, sFQPath.Length - 1);
            }
            else
            {
                m_Path = PathCollection.IncludeTrailingPathDelimiter(sFQPath);
            }
            return File.Exists(m_Path + "target.lnk");
        }

        /// <summary>
        /// Calls nest; add and remove wrap themselves in a pair so a recursive add raises a single
        /// SelectionChanged.
        /// </summary>
        public void BeginUpdate()
        {
            m_UpdateCounter++;
        }

        /// <summary>
        /// An unmatched EndUpdate leaves the counter at zero and still raises SelectionChanged.
        /// </summary>
        public void EndUpdate()
        {
            if (m_UpdateCounter > 0)
            {
                m_UpdateCounter--;
            }
            if (m_UpdateCounter == 0)
            {
                OnSelectionChanged();
            }
        }

        /// <summary>
        /// Adds the path unless it is missing or already checked, then tries to merge upward. If
        /// every other item in its folder is now selected, the folder itself is added recursively,
        /// which replaces the item entries with one wildcard.
        /// </summary>
        [Description("Adds a path to the list of selected paths.")]
        public override void AddPathToSelection(string p_Path)
        {
            BeginUpdate();
            try
            {
                if (IsLinkedPath(p_Path) && m_HandleShellLinks)
                {
                    p_Path = ShellApi.GetLinkTarget(p_Path);
                }
                // Missing paths are ignored; EndUpdate in the finally block still raises
                // SelectionChanged when the outermost call returns early.
                if (!FormatSelectionPath(ref p_Path))
                {
                    return;
                }
                CheckState m_Check = PathSelected(p_Path, out var bIsSubItemOf);
                if (m_Check == CheckState.Checked)
                {
                    return;
                }
                // A grayed folder already has entries beneath it; they and their sizes are removed
                // before the wildcard entry is added, so nothing is counted twice.
                if (m_Check == CheckState.Grayed)
                {
                    RemoveSubFolders(p_Path);
                }
                CalculateAndUpdateSize(p_Path, false);
                AddPath(p_Path);
                if (IsItemFullSelected(p_Path))
                {
                    string m_Complete;
                    try
                    {
                        if (string.IsNullOrEmpty(p_Path))
                        {
                            return;
                        }
                        // CompletePathSelected climbs while every sibling is fully selected and
                        // returns the highest such folder, or the item itself when a sibling is
                        // missing.
                        m_Complete = CompletePathSelected(
                                          PathCollection.ExcludeTrailingPathDelimiter(p_Path.TrimEnd(new char[] { '*' })));
                    }
                    catch (ArgumentNullException ex)
                    {
                        // At the root, Path.GetDirectoryName gives CompletePathSelectedExclude a
                        // null Folder. That exception's message names Folder or ExFolder and
                        // simply ends the merge; any other is rethrown wrapped.
                        if (!ex.Message.Contains("Folder"))
                        {
                            throw new ArgumentNullException(ex.Message, ex);
                        }
                        return;
                    }
                    // Example: C:\Data holds only a.txt and b.txt, and "C:\Data\a.txt" is listed.
                    // Adding b.txt yields "C:\Data", and the recursive call formats it to
                    // "C:\Data\*", finds it grayed, removes both files and adds the wildcard. That
                    // call gets "C:\Data" back again and stops when its own recursion finds the
                    // wildcard already checked.
                    if (!m_Complete.Equals(p_Path))
                    {
                        AddPathToSelection(m_Complete);
                    }
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Deletes by index and subtracts the entry's size and counts.
        /// </summary>
        protected void DeleteEntry(int Index)
        {
            DeleteEntry(Index, true);
        }

        protected void DeleteEntry(int Index, bool CalculateSizeAndCount)
        {
            // The key is read before Delete because afterwards the index refers to another entry
            // or to none.
            string m_Key = BaseGetKey(Index);
            if (CalculateSizeAndCount)
            {
                CalculateAndUpdateSize(m_Key, true);
            }
            Delete(Index);
        }

        /// <summary>
        /// Acts on a path according to its state. A listed entry is deleted. An item covered only
        /// by an ancestor wildcard first has that ancestor expanded into explicit sibling entries.
        /// A grayed folder loses every entry beneath it, and unchecked paths are left alone.
        /// </summary>
        [Description("Remove item from selection list via full qualified path.")]
        public override void RemovePathFromSelection(string p_Path)
        {
            BeginUpdate();
            try
            {
                if (string.IsNullOrEmpty(p_Path))
                {
                    throw new ArgumentNullException("p_Path");
                }
                CheckState m_Check;
                bool bIsSubItemOf;
                string m_ParentPath;
                string m_Path = p_Path;
                if (IsLinkedPath(m_Path) && m_HandleShellLinks)
                {
                    m_Path = ShellApi.GetLinkTarget(m_Path);
                }
                m_Check = PathSelected(m_Path, out bIsSubItemOf);
                if (m_Check == CheckState.UnChecked)
                {
                    return;
                }
                // None still reaches deletion so a stale entry for a vanished path can be dropped;
                // its size is then not recalculated, as the DeleteEntry flag below shows.
                if ((m_Check == CheckState.Checked) || (m_Check == CheckState.None))
                {
                    if (p_Path.EndsWith("*"))
                    {
                        m_ParentPath = PathCollection.GetParentPathFromPath(p_Path);
                    }
                    else
                    {
                        m_ParentPath = Path.GetDirectoryName(p_Path);
                    }
                    if ((IsPathSelected(m_ParentPath) == CheckState.Checked) && 
                            (p_Path.CompareTo(m_ParentPath) != 0) && !bIsSubItemOf)
                    {
                        CalculateAndUpdateSize(m_ParentPath, true);
                    }
                    int index;
                    // Covered by an ancestor: AddAllExclude lists everything around p_Path and the
                    // item's own size is subtracted. The returned ancestor's wildcard is then
                    // deleted without recounting, because its other contents stay selected.
                    if (bIsSubItemOf)
                    {
                        string m_Complete = AddAllExclude(
                                                PathCollection.GetParentPathFromPath(p_Path), p_Path);
                        base.FolderCount--;
                        CalculateAndUpdateSize(p_Path, true);
                        FormatSelectionPath(ref m_Complete);
                        index = IndexOf(m_Complete);
                        if (index >= 0)
                        {
                            DeleteEntry(index, false);
                        }
                    }
                    else
                    {
                        string m_Formatted = m_Path;
                        // Normalising only when the path exists keeps the raw form for a vanished
                        // entry, so IndexOf can still find it.
                        if (FormatSelectionPath(ref m_Formatted))
                        {
                            m_Path = m_Formatted;
                        }
                        index = IndexOf(m_Path);
                        if (index >= 0)
                        {
                            DeleteEntry(index, m_Check != CheckState.None);
                        }
                    }
                }
                // Grayed skips the branch above, so only its descendant entries are removed; the
                // folder itself was never listed.
                if (m_Check == CheckState.Grayed)
                {
                    RemoveSubFolders(m_Path);
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Splits p_Path into its folder and the item to leave out, then lets
        /// CompletePathSelectedExclude climb from there.
        /// </summary>
        protected override string CompletePathSelected(string p_Path)
        {
            if (string.IsNullOrEmpty(p_Path))
            {
                throw new ArgumentNullException("p_Path");
            }
            string m_Folder = Path.GetDirectoryName(p_Path);
            string m_ExFolder = p_Path
                                    .TrimEnd(new char[] { Path.DirectorySeparatorChar })
                                    .TrimEnd(new char[] { '*' });
            return CompletePathSelectedExclude(m_Folder, m_ExFolder);
        }

        /// <summary>
        /// At Folder, checks every entry except ExFolder with CompleteChildPathSelected. The first
        /// incomplete entry returns ExFolder, the highest level proven complete; if all pass, it
        /// recurses with Folder's parent and with Folder as the new exclusion. The root's null
        /// parent throws ArgumentNullException, which AddPathToSelection catches.
        /// </summary>
        protected string CompletePathSelectedExclude(string Folder, string ExFolder)
        {
            if (string.IsNullOrEmpty(Folder))
            {
                throw new ArgumentNullException("Folder");
            }
            if (string.IsNullOrEmpty(ExFolder))
            {
                throw new ArgumentNullException("ExFolder");
            }
            bool bIsSelected = true;

            if (Folder.EndsWith(Path.DirectorySeparatorChar.ToString())) 
            {
                Folder = PathCollection.ExcludeTrailingPathDelimiter(Folder);
            }
            if (Directory.Exists(Folder))
            {
                foreach (string m_Entry in Directory.GetFileSystemEntries(
                                            PathCollection.IncludeTrailingPathDelimiter(Folder)))
                {
                    // The exclusion is an exact string match, so ExFolder must be spelled as
                    // Directory.GetFileSystemEntries returns the entry.
                    if (!m_Entry.Equals(ExFolder))
                    {
                        bIsSelected &= CompleteChildPathSelected(m_Entry);
                        if (!bIsSelected)
                        {
                            // This return has no trailing separator, unlike the one below.
                            return ExFolder;
                        }
                    }
                }
            }
            if (bIsSelected && (Folder != ExFolder))
            {
                return CompletePathSelectedExclude(Path.GetDirectoryName(Folder), Folder);
            }
            // Reached only when Folder equals ExFolder; the trailing separator is added here.
            return PathCollection.IncludeTrailingPathDelimiter(ExFolder);
        }

        protected void OnSelectionChanged()
        {
            if (SelectionChangedEvent != null)
            {
                SelectionChangedEvent(this, new EventArgs());
            }
        }


        // Properties

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), Description("Returns true, if files on local drives are selected."), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public bool IsLocalPathSelected
        {
            get
            {
                foreach (string m_Path in this)
                {
                    // Any entry whose second character is a colon, such as "C:\Data\*", counts as
                    // local.
                    if (m_Path[1].CompareTo(':') == 0)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), Description("Returns true, if files on UNC paths are selected."), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public bool IsUNCPathSelected
        {
            get
            {
                foreach (string m_Path in this)
                {
                    // Entries starting with two backslashes count as UNC.
                    if ((m_Path[0].CompareTo('\\') == 0) && (m_Path[1].CompareTo('\\') == 0))
                    {
                        return true;
                    }
                }
                return false;
            }
        }


        // Interface events

        [Category("ShellBrowser")]
        public event EventHandler CompletedSizeCalculation
        {
            // The Synchronized attribute on each accessor serialises handler changes on this
            // instance.
            [MethodImpl(MethodImplOptions.Synchronized), HostProtection(SecurityAction.LinkDemand, Resources=HostProtectionResource.Synchronization)]
            add
            {
                CompletedSizeCalculationEvent = (EventHandler)Delegate.Combine(CompletedSizeCalculationEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized), HostProtection(SecurityAction.LinkDemand, Resources=HostProtectionResource.Synchronization)]
            remove
            {
                CompletedSizeCalculationEvent = (EventHandler)Delegate.Remove(CompletedSizeCalculationEvent, value);
            }
        }

        [Category("ShellBrowser")]
        public event EventHandler SelectionChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized), HostProtection(SecurityAction.LinkDemand, Resources=HostProtectionResource.Synchronization)]
            add
            {
                SelectionChangedEvent = (EventHandler)Delegate.Combine(SelectionChangedEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized), HostProtection(SecurityAction.LinkDemand, Resources=HostProtectionResource.Synchronization)]
            remove
            {
                SelectionChangedEvent = (EventHandler)Delegate.Remove(SelectionChangedEvent, value);
            }
        }

        // Interface methods

        public IEnumerable<string> GetFileEnumerator()
        {
            // Each call returns a new FileEnumerator over this list.
            return new FileEnumerator(this);
        }
    }
}

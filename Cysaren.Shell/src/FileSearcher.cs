using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace Cysaren.Shell.Utils
{
    /// <summary>
    /// Walks folders on a BackgroundWorker and queues every file and folder that passes the
    /// SearchOptions and the matcher; the list takes the queued paths when progress is reported
    /// and when the search ends. After each folder the worker reports the matches found in it.
    /// </summary>
    public class FileSearcher
    {
        private readonly SearchOptions m_SearchOptions;
        private readonly string[] m_Paths;
        private readonly BackgroundWorker m_Worker;
        private readonly IFileMatcher m_FileMatcher;
        private readonly byte m_Estimate;
        private readonly Queue<string> m_FoundFiles = new Queue<string>();

        private int m_EstimatedFolders;
        private int m_SearchedFolders;

        public event EventHandler<SearchExceptionEventArgs> SearchExceptionOccurred;

        /// <summary>
        /// p_Estimate is the number of folder levels counted before the search, from which the
        /// percentage done is estimated; 0 estimates nothing.
        /// </summary>
        public FileSearcher(SearchOptions p_SearchOptions, string[] p_Paths, BackgroundWorker p_Worker, IFileMatcher p_FileMatcher, byte p_Estimate)
        {
            m_SearchOptions = p_SearchOptions;
            m_Paths = p_Paths;
            m_Worker = p_Worker;
            m_FileMatcher = p_FileMatcher;
            m_Estimate = p_Estimate;
            m_Worker.DoWork += Search;
        }

        public BackgroundWorker Worker
        {
            get { return m_Worker; }
        }

        public void Start()
        {
            m_Worker.RunWorkerAsync();
        }

        public void Cancel()
        {
            m_Worker.CancelAsync();
        }

        /// <summary>
        /// Adds every queued path to the list.
        /// </summary>
        public void DequeueAllFilesAvailableTo(FileList p_FileList)
        {
            lock (m_FoundFiles)
            {
                while (m_FoundFiles.Count > 0) p_FileList.Add(m_FoundFiles.Dequeue());
            }
        }

        public void ClearQueueOfFoundFiles()
        {
            lock (m_FoundFiles)
            {
                m_FoundFiles.Clear();
            }
        }

        private void Search(object sender, DoWorkEventArgs e)
        {
            if (m_Estimate > 0)
            {
                foreach (string path in m_Paths) m_EstimatedFolders += CountFolders(path, m_Estimate);
            }
            foreach (string path in m_Paths)
            {
                if (!SearchFolder(path, 1))
                {
                    e.Cancel = true;
                    return;
                }
            }
        }

        private static int CountFolders(string p_Path, int p_Levels)
        {
            int count = 1;
            if (p_Levels > 1)
            {
                foreach (string folder in Directory.GetDirectories(p_Path)) count += CountFolders(folder, p_Levels - 1);
            }
            return count;
        }

        /// <summary>
        /// Returns false once the search is cancelled.
        /// </summary>
        private bool SearchFolder(string p_Folder, int p_Level)
        {
            if (m_Worker.CancellationPending) return false;

            int matches = 0;
            string lastFile = null;
            List<string> subFolders = new List<string>();
            foreach (string entry in GetEntries(p_Folder))
            {
                if (m_Worker.CancellationPending) return false;
                lastFile = entry;
                try
                {
                    bool isFolder = Directory.Exists(entry);
                    if (isFolder && m_SearchOptions.RecursiveSearch) subFolders.Add(entry);
                    if (Matches(entry, isFolder))
                    {
                        lock (m_FoundFiles) m_FoundFiles.Enqueue(entry);
                        matches++;
                    }
                }
                catch (Exception exception)
                {
                    if (!ExceptionHandled(exception, entry)) throw;
                }
            }

            if (p_Level <= m_Estimate) m_SearchedFolders++;
            int percentage = m_EstimatedFolders > 0 ? Math.Min(100, m_SearchedFolders * 100 / m_EstimatedFolders) : 0;
            m_Worker.ReportProgress(percentage, new SearchProgressChangedEventArgs(lastFile, p_Folder, percentage) { MatchCount = matches });

            foreach (string subFolder in subFolders)
            {
                if (!SearchFolder(subFolder, p_Level + 1)) return false;
            }
            return true;
        }

        private IEnumerable<string> GetEntries(string p_Folder)
        {
            try
            {
                return Directory.GetFileSystemEntries(p_Folder);
            }
            catch (Exception exception)
            {
                if (!ExceptionHandled(exception, p_Folder)) throw;
                return new string[0];
            }
        }

        private bool Matches(string p_Path, bool p_IsFolder)
        {
            if (p_IsFolder && m_SearchOptions.FilesOnly) return false;

            FileSystemInfo info = p_IsFolder ? (FileSystemInfo)new DirectoryInfo(p_Path) : new FileInfo(p_Path);
            if (!m_SearchOptions.IncludeHidden && (info.Attributes & FileAttributes.Hidden) != 0) return false;
            if (!m_SearchOptions.FilterMatches(info.Name)) return false;
            if (!p_IsFolder)
            {
                ulong length = (ulong)((FileInfo)info).Length;
                if (length < m_SearchOptions.MinFileSize || length > m_SearchOptions.MaxFileSize) return false;
            }
            return m_FileMatcher.FileMatches(m_SearchOptions, p_Path);
        }

        /// <summary>
        /// Lets the handlers decide about an exception of one file or folder: the search goes on
        /// only when they handled it and did not mark it permanent.
        /// </summary>
        private bool ExceptionHandled(Exception p_Exception, string p_Path)
        {
            SearchExceptionEventArgs args = new SearchExceptionEventArgs(p_Exception, p_Path);
            if (SearchExceptionOccurred != null) SearchExceptionOccurred(this, args);
            return args.ExceptionHandled && !args.ExceptionPermanent;
        }
    }
}

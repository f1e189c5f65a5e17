using System;

namespace Cysaren.Shell
{
    /// <summary>
    /// the user can define more detail whether a file matches the searchcriterions
    /// </summary>
    public class FileMatchEventArgs : EventArgs
    {
        /// <summary>
        /// An instance is created per examined file and passed to every SearchFileMatches handler
        /// in turn.
        /// </summary>
        private readonly string m_File;
        private bool m_FileMatchesSearchCriterion;

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="p_File"></param>
        public FileMatchEventArgs(string p_File)
        {
            m_File = p_File;
            // This defaults to true, but FileMatches always overwrites it with its own computed
            // result before raising the event.
            m_FileMatchesSearchCriterion = true;
        }

        /// <summary>
        /// returns the file path and name
        /// </summary>
        public string File
        {
            get { return m_File; }
        }

        /// <summary>
        /// Property which is handled by every event registree, setting false results in excluding the file
        /// </summary>
        public bool FileMatchesSearchCriterion
        {
            get { return m_FileMatchesSearchCriterion; }
            set { m_FileMatchesSearchCriterion = value; }
        }
    }
}

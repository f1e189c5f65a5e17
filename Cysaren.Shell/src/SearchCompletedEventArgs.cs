using System;

namespace Cysaren.Shell
{
    /// <summary>
    /// Event data for a completed, cancelled or failed search operation.
    /// </summary>
    public class SearchCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// Only one of the three constructors runs, so at most one state is set. A default instance
        /// means the search completed normally with no error.
        /// </summary>
        private readonly bool m_Cancelled;
        private readonly Exception m_Error;

        /// <summary>
        /// parameterless ctor
        /// </summary>
        public SearchCompletedEventArgs()
        {
        }

        /// <summary>
        /// Constructor for a Cancelled event.
        /// </summary>
        /// <param name="p_Cancelled"></param>
        public SearchCompletedEventArgs(bool p_Cancelled)
        {
            m_Cancelled = p_Cancelled;
        }

        /// <summary>
        /// Constructor for an error event.
        /// </summary>
        /// <param name="p_Error"></param>
        public SearchCompletedEventArgs(Exception p_Error)
        {
            // Used when the worker ended with an exception. Cancelled stays false in that case,
            // even if a cancel was requested as well.
            m_Error = p_Error;
        }

        /// <summary>
        /// shows whether the search operation was cancelled
        /// </summary>
        public bool Cancelled
        {
            get { return m_Cancelled; }
        }

        /// <summary>
        /// exception which occurred in the oberservable search operation.
        /// </summary>
        public Exception Error
        {
            get { return m_Error; }
        }
    }
}

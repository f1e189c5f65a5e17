namespace Selnebex
{
    /// <summary>
    ///     Interface of a message logger.
    /// </summary>
    public interface ILogger
    {

        /// <summary>
        /// Callers check these flags before formatting a message, so they must be cheap to read.
        /// </summary>
        bool DebugEnabled
        {
            get;
        }

        bool InfoEnabled
        {
            get;
        }

        bool WarningEnabled
        {
            get;
        }

        bool ErrorEnabled
        {
            get;
        }

        /// <summary>
        ///     Log a message with the debug log level.
        /// </summary>
        /// <param name="source">Source of the log to use</param>
        /// <param name="message">Message to log</param>
        void LogDebug(string source, string message);

        /// <summary>
        ///     Log a message with the info log level.
        /// </summary>
        /// <param name="source">Source of the log to use</param>
        /// <param name="message">Message to log</param>
        void LogInfo(string source, string message);

        /// <summary>
        ///     Log a message with the warning log level.
        /// </summary>
        /// <param name="source">Source of the log to use</param>
        /// <param name="message">Message to log</param>
        void LogWarning(string source, string message);

        /// <summary>
        ///     Log a message with the error log level.
        /// </summary>
        /// <param name="source">Source of the log to use</param>
        /// <param name="message">Message to log</param>
        void LogError(string source, string message);
    }
}

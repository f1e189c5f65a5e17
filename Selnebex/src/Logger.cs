/*
 * Keeps one process-wide ILogger in a static field and forwards each level's message to it only
 * after that level's enabled flag allows it.
 */
namespace Selnebex;

/// <summary>
/// Routes the bridge's messages to the ILogger given to ObjectiveCRuntime.Initialize; without one
/// nothing is logged.
/// </summary>
internal static class Logger
{
    /// <summary>
    /// A later SetLogger call replaces it, and setting null switches every level off again through
    /// the null checks below.
    /// </summary>
    private static ILogger _logger;

    internal static void SetLogger(ILogger logger)
    {
        _logger = logger;
    }

    /// <summary>
    /// This reads false while no logger is set, so Debug never calls into a null _logger.
    /// </summary>
    internal static bool DebugEnabled => _logger?.DebugEnabled ?? false;

    internal static bool InfoEnabled => _logger?.InfoEnabled ?? false;

    internal static bool WarningEnabled => _logger?.WarningEnabled ?? false;

    internal static bool ErrorEnabled => _logger?.ErrorEnabled ?? false;

    internal static void Debug(string domain, string message)
    {
        if (DebugEnabled)
        {
            _logger.LogDebug(domain, message);
        }
    }

    internal static void Info(string domain, string message)
    {
        if (InfoEnabled)
        {
            _logger.LogInfo(domain, message);
        }
    }

    internal static void Warn(string domain, string message)
    {
        if (WarningEnabled)
        {
            _logger.LogWarning(domain, message);
        }
    }

    internal static void Error(string domain, string message)
    {
        if (ErrorEnabled)
        {
            _logger.LogError(domain, message);
        }
    }
}

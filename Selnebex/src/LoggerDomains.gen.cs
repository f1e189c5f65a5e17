/*
 * Source names passed as the first argument to logger calls.
 */
namespace Selnebex;

internal static class LoggerDomains
{
    internal const string GENERAL = "General";
    internal const string MARSHALLING = "Marshalling";
    internal const string MESSAGING = "Messaging";
    internal const string INSTANCES = "Instances";
}

namespace Selnebex;

/// <summary>
/// Versions of the host system the bridge can report.
/// </summary>
public enum MacOSVersion
{
    MacOS1010,
    MacOS1011,
    MacOS1012,
    MacOS1013,
    MacOS1014,
    MacOS1015,
    MacOS11,
}

/*
 * Reports platform facts: only Processor is read at run time, for example X64 or Arm64; the others
 * return fixed values.
 */
using System.Runtime.InteropServices;

namespace Selnebex.Native.ICalls.Runtime;

internal static class Platform
{
    internal static MacOSVersion OsVersion { get => MacOSVersion.MacOS1010; }

    internal static string Processor { get => RuntimeInformation.ProcessArchitecture.ToString(); }

    internal static bool Is64Bits { get => true; }

    internal static bool IsBigEndian { get => false; }
}

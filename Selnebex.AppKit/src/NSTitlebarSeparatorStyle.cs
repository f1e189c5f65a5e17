/*
 * Lists the titlebar separator styles as native integer constants. The underlying type is int on
 * 32-bit builds and long on 64-bit builds, and the managed enum is declared long.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using Selnebex;

    #endregion

    /// <summary>
    /// Enumeration NSTitlebarSeparatorStyle.
    /// </summary>
    [ObjectiveCUnderlyingType(typeof(int), Is64Bits = false)]
    [ObjectiveCUnderlyingType(typeof(long), Is64Bits = true)]
    public enum NSTitlebarSeparatorStyle : long
    {
        NSTitlebarSeparatorStyleAutomatic = 0,
        NSTitlebarSeparatorStyleNone = 1,
        NSTitlebarSeparatorStyleLine = 2,
        NSTitlebarSeparatorStyleShadow = 3,
    }
}

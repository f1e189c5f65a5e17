/*
 * Four background styles, numbered 0 to 3. Unlike the unsigned enums nearby, its attributes give a
 * signed base type: int on 32-bit builds and long on 64-bit.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using Selnebex;

    #endregion

    /// <summary>
    /// Enumeration NSBackgroundStyle.
    /// </summary>
    [ObjectiveCUnderlyingType(typeof(int), Is64Bits = false)]
    [ObjectiveCUnderlyingType(typeof(long), Is64Bits = true)]
    public enum NSBackgroundStyle : long
    {
        NSBackgroundStyleNormal = 0,
        NSBackgroundStyleEmphasized = 1,
        NSBackgroundStyleRaised = 2,
        NSBackgroundStyleLowered = 3,
    }
}

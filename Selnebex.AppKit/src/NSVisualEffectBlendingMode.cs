/*
 * Lists the visual-effect blending modes as native integer constants. The underlying type is int
 * on 32-bit builds and long on 64-bit builds.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using Selnebex;

    #endregion

    /// <summary>
    /// Enumeration NSVisualEffectBlendingMode.
    /// </summary>
    [ObjectiveCUnderlyingType(typeof(int), Is64Bits = false)]
    [ObjectiveCUnderlyingType(typeof(long), Is64Bits = true)]
    public enum NSVisualEffectBlendingMode : long
    {
        NSVisualEffectBlendingModeBehindWindow = 0,
        NSVisualEffectBlendingModeWithinWindow = 1,
    }
}

/*
 * Lists the visual-effect states as native integer constants. The underlying type is int on 32-bit
 * builds and long on 64-bit builds.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using Selnebex;

    #endregion

    /// <summary>
    /// Enumeration NSVisualEffectState.
    /// </summary>
    [ObjectiveCUnderlyingType(typeof(int), Is64Bits = false)]
    [ObjectiveCUnderlyingType(typeof(long), Is64Bits = true)]
    public enum NSVisualEffectState : long
    {
        NSVisualEffectStateFollowsWindowActiveState = 0,
        NSVisualEffectStateActive = 1,
        NSVisualEffectStateInactive = 2,
    }
}

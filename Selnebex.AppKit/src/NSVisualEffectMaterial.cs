/*
 * Lists visual-effect materials as native integer constants, declared long on the managed side and
 * int or long natively depending on word size.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using Selnebex;

    #endregion

    /// <summary>
    /// Enumeration NSVisualEffectMaterial.
    /// </summary>
    [ObjectiveCUnderlyingType(typeof(int), Is64Bits = false)]
    [ObjectiveCUnderlyingType(typeof(long), Is64Bits = true)]
    public enum NSVisualEffectMaterial : long
    {
        /// <summary>
        /// The values skip numbers, and each is passed to the native side exactly as written. A new
        /// member therefore needs its own native value, not the next integer in the list.
        /// </summary>
        NSVisualEffectMaterialTitlebar = 3,
        NSVisualEffectMaterialSelection = 4,
        NSVisualEffectMaterialMenu = 5,
        NSVisualEffectMaterialPopover = 6,
        NSVisualEffectMaterialSidebar = 7,
        NSVisualEffectMaterialHeaderView = 10,
        NSVisualEffectMaterialSheet = 11,
        NSVisualEffectMaterialWindowBackground = 12,
        NSVisualEffectMaterialHUDWindow = 13,
        NSVisualEffectMaterialFullScreenUI = 15,
        NSVisualEffectMaterialToolTip = 17,
        NSVisualEffectMaterialContentBackground = 18,
        NSVisualEffectMaterialUnderWindowBackground = 21,
        NSVisualEffectMaterialUnderPageBackground = 22,
    }
}

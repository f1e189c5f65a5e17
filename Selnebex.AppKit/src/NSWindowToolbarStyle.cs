/*
 * Lists the toolbar styles a window can take, stored as long values, with attributes naming int as
 * the native type on 32-bit targets and long on 64-bit targets.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using Selnebex;

    #endregion

    /// <summary>
    /// Enumeration NSWindowToolbarStyle.
    /// </summary>
    [ObjectiveCUnderlyingType(typeof(int), Is64Bits = false)]
    [ObjectiveCUnderlyingType(typeof(long), Is64Bits = true)]
    public enum NSWindowToolbarStyle : long
    {
        /// <summary>
        /// Zero is also what an unset field of this enum holds.
        /// </summary>
        NSWindowToolbarStyleAutomatic = 0,
        NSWindowToolbarStyleExpanded = 1,
        NSWindowToolbarStylePreference = 2,
        NSWindowToolbarStyleUnified = 3,
        NSWindowToolbarStyleUnifiedCompact = 4,
    }
}

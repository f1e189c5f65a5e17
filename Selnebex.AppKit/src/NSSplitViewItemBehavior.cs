/*
 * Lists split-view item behaviours as native integer constants. The attributes mark the underlying
 * type as int on 32-bit builds and long on 64-bit builds, while the managed enum itself is
 * declared long.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using Selnebex;

    #endregion

    /// <summary>
    /// Enumeration NSSplitViewItemBehavior.
    /// </summary>
    [ObjectiveCUnderlyingType(typeof(int), Is64Bits = false)]
    [ObjectiveCUnderlyingType(typeof(long), Is64Bits = true)]
    public enum NSSplitViewItemBehavior : long
    {
        NSSplitViewItemBehaviorDefault = 0,
        NSSplitViewItemBehaviorSidebar = 1,
        NSSplitViewItemBehaviorContentList = 2,
    }
}

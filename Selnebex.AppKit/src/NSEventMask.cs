/*
 * Bit flags for event kinds: left mouse up is 1 << 2 = 4 and left mouse dragged 1 << 6 = 64, so a
 * mask for both is 68.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;

    #endregion

    /// <summary>
    /// A set of event kinds.
    /// </summary>
    [Flags]
    [ObjectiveCUnderlyingType(typeof(uint), Is64Bits = false)]
    [ObjectiveCUnderlyingType(typeof(ulong), Is64Bits = true)]
    public enum NSEventMask : ulong
    {
        NSEventMaskLeftMouseUp = 4,
        NSEventMaskLeftMouseDragged = 64,
    }
}

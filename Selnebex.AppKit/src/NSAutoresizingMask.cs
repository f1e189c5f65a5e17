/*
 * Bit flags for how a view's edges and size follow its superview when that resizes. Each member is
 * its own bit, so they combine with |: width and height sizable together is 2 | 16 = 18.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;

    #endregion

    /// <summary>
    /// How a view resizes with its superview.
    /// </summary>
    [Flags]
    [ObjectiveCUnderlyingType(typeof(uint), Is64Bits = false)]
    [ObjectiveCUnderlyingType(typeof(ulong), Is64Bits = true)]
    public enum NSAutoresizingMask : ulong
    {
        NSViewMinXMargin = 1,
        NSViewWidthSizable = 2,
        NSViewMaxXMargin = 4,
        NSViewMinYMargin = 8,
        NSViewHeightSizable = 16,
        NSViewMaxYMargin = 32,
    }
}

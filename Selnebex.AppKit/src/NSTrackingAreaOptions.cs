/*
 * Flag values for tracking areas, combined with bitwise OR. Each member is a distinct bit, so 1 |
 * 32 | 512 gives 545, with all three set.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;

    #endregion

    /// <summary>
    /// What a tracking area reports, and when.
    /// </summary>
    [Flags]
    [ObjectiveCUnderlyingType(typeof(uint), Is64Bits = false)]
    [ObjectiveCUnderlyingType(typeof(ulong), Is64Bits = true)]
    public enum NSTrackingAreaOptions : ulong
    {
        NSTrackingMouseEnteredAndExited = 1,
        NSTrackingActiveInKeyWindow = 32,
        NSTrackingInVisibleRect = 512,
    }
}

namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;

    #endregion

    /// <summary>
    /// The parts of a window's frame.
    /// </summary>
    [Flags]
    [ObjectiveCUnderlyingType(typeof(uint), Is64Bits = false)]
    [ObjectiveCUnderlyingType(typeof(ulong), Is64Bits = true)]
    public enum NSWindowStyleMask : ulong
    {
        NSWindowStyleMaskBorderless = 0,
    }
}

namespace Selnebex.AppKit
{
    #region Using directives

    using Selnebex;

    #endregion

    /// <summary>
    /// How a window's drawing is buffered.
    /// </summary>
    [ObjectiveCUnderlyingType(typeof(uint), Is64Bits = false)]
    [ObjectiveCUnderlyingType(typeof(ulong), Is64Bits = true)]
    public enum NSBackingStoreType : ulong
    {
        NSBackingStoreBuffered = 2,
    }
}

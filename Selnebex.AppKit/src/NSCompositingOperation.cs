namespace Selnebex.AppKit
{
    #region Using directives

    using Selnebex;

    #endregion

    /// <summary>
    /// How an image is drawn over what is already there.
    /// </summary>
    [ObjectiveCUnderlyingType(typeof(uint), Is64Bits = false)]
    [ObjectiveCUnderlyingType(typeof(ulong), Is64Bits = true)]
    public enum NSCompositingOperation : ulong
    {
        NSCompositeSourceOver = 2,
    }
}

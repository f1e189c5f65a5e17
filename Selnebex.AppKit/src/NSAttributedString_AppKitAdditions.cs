namespace Selnebex.AppKit
{
    #region Using directives

    using Selnebex;
    using Selnebex.Foundation;

    #endregion

    /// <summary>
    /// class NSAttributedString_AppKitAdditions. The attribute names AppKit adds to attributed strings.
    /// </summary>
    public static class NSAttributedString_AppKitAdditions
    {
        /// <summary>
        /// The key of the font attribute.
        /// </summary>
        public static NSString NSFontAttributeName
        {
            get
            {
                return ObjectiveCRuntime.GetExtern<NSString>("AppKit", "NSFontAttributeName");
            }
        }
    }
}

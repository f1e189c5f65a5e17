/*
 * Wraps the native font class; its one addition, SystemFontOfSize, asks the class for the system
 * font at a point size, which can then be given to a cell's Font.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSFont

    /// <summary>
    /// class NSFont. A font.
    /// </summary>
    [ObjectiveCClass("NSFont", IsNative = true)]
    public class NSFont : NSObject
    {
        #region Constructors

        public NSFont()
            : base()
        {
        }

        public NSFont(IntPtr value)
            : base(value)
        {
        }

        protected NSFont(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        #endregion

        #region Class methods

        /// <summary>
        /// The CGFloat size is passed to systemFontOfSize: unchanged; the font comes from the
        /// class, so no instance is needed first.
        /// </summary>
        public static NSFont SystemFontOfSize(CGFloat fontSize)
        {
            return NSFontClass.SendMessage<NSFont>("systemFontOfSize:", fontSize);
        }

        #endregion

        #region Class fields

        public static readonly Class NSFontClass = Class.Get(typeof(NSFont));

        #endregion
    }

    #endregion
}

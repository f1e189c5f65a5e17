/*
 * Wraps the native layout manager for measuring text: a text container is attached with
 * AddTextContainer, then the manager reports which glyphs fit in it and the rectangle they fill.
 * The two queries only have a container to report on once it has been added, so that call comes
 * first.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSLayoutManager

    /// <summary>
    /// class NSLayoutManager. Lays out the glyphs of a text storage in text containers.
    /// </summary>
    [ObjectiveCClass("NSLayoutManager", IsNative = true)]
    public class NSLayoutManager : NSObject
    {
        #region Constructors

        public NSLayoutManager()
            : base()
        {
        }

        public NSLayoutManager(IntPtr value)
            : base(value)
        {
        }

        protected NSLayoutManager(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        #endregion

        #region Instance methods

        public void AddTextContainer(NSTextContainer container)
        {
            this.SendMessage("addTextContainer:", container);
        }

        /// <summary>
        /// Glyph range as an NSRange of location and length; asking for it makes the native side
        /// lay out that container.
        /// </summary>
        public NSRange GlyphRangeForTextContainer(NSTextContainer container)
        {
            return this.SendMessage<NSRange>("glyphRangeForTextContainer:", container);
        }

        /// <summary>
        /// The rectangle the laid-out text actually fills, which can be smaller than the container
        /// itself.
        /// </summary>
        public NSRect UsedRectForTextContainer(NSTextContainer container)
        {
            return this.SendMessage<NSRect>("usedRectForTextContainer:", container);
        }

        #endregion

        #region Class fields

        public static readonly Class NSLayoutManagerClass = Class.Get(typeof(NSLayoutManager));

        #endregion
    }

    #endregion
}

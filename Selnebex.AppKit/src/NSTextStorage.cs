/*
 * Binds the native NSTextStorage, which holds text together with its attributes. A storage can be
 * built from a string through initWithString:, given layout managers with AddLayoutManager, and
 * styled with AddAttributeValueRange. Length reads the native character count on each call, and
 * that count bounds the ranges that can be styled.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSTextStorage

    /// <summary>
    /// class NSTextStorage. The text the text system lays out, with its attributes.
    /// </summary>
    [ObjectiveCClass("NSTextStorage", IsNative = true)]
    public class NSTextStorage : NSObject
    {
        #region Constructors

        public NSTextStorage()
            : base()
        {
        }

        public NSTextStorage(IntPtr value)
            : base(value)
        {
        }

        protected NSTextStorage(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        /// <summary>
        /// Sends initWithString: through the base selector constructor, so the storage starts out
        /// holding the given text.
        /// </summary>
        public NSTextStorage(NSString str)
            : base("initWithString:", str)
        {
        }

        #endregion

        #region Instance properties

        public NSUInteger Length
        {
            get
            {
                return this.SendMessage<NSUInteger>("length");
            }
        }

        #endregion

        #region Instance methods

        /// <summary>
        /// The range is counted in the storage's UTF-16 units and must lie within Length. For a
        /// 10-unit text, location 2 with length 3 styles units 2 to 4.
        /// </summary>
        public void AddAttributeValueRange(NSString name, Id value, NSRange range)
        {
            this.SendMessage("addAttribute:value:range:", name, value, range);
        }

        /// <summary>
        /// A layout manager added here lays out this storage's text, and more than one may be
        /// added.
        /// </summary>
        public void AddLayoutManager(NSLayoutManager layoutManager)
        {
            this.SendMessage("addLayoutManager:", layoutManager);
        }

        #endregion

        #region Class fields

        public static readonly Class NSTextStorageClass = Class.Get(typeof(NSTextStorage));

        #endregion
    }

    #endregion
}

/*
 * Binds the native NSTextContainer. A container can be made empty or at a given size through
 * initWithContainerSize:. Its line fragment padding is read and written through a getter and
 * setter pair, and each access goes to the native object.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSTextContainer

    /// <summary>
    /// class NSTextContainer. The region text is laid out in.
    /// </summary>
    [ObjectiveCClass("NSTextContainer", IsNative = true)]
    public class NSTextContainer : NSObject
    {
        #region Constructors

        public NSTextContainer()
            : base()
        {
        }

        public NSTextContainer(IntPtr value)
            : base(value)
        {
        }

        protected NSTextContainer(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        /// <summary>
        /// Sends initWithContainerSize: through the base selector constructor, so the native object
        /// is created at this size rather than resized afterwards.
        /// </summary>
        public NSTextContainer(NSSize size)
            : base("initWithContainerSize:", size)
        {
        }

        #endregion

        #region Instance properties

        /// <summary>
        /// The inset, in points, that the text system leaves at each end of every line fragment
        /// inside the container.
        /// </summary>
        public CGFloat LineFragmentPadding
        {
            get
            {
                return this.SendMessage<CGFloat>("lineFragmentPadding");
            }
            set
            {
                this.SendMessage("setLineFragmentPadding:", value);
            }
        }

        #endregion

        #region Class fields

        public static readonly Class NSTextContainerClass = Class.Get(typeof(NSTextContainer));

        #endregion
    }

    #endregion
}

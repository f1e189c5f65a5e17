/*
 * Binds the native NSScrollView as an NSView subclass, so view members such as Frame and
 * AddSubview are inherited and sent to the scroll view's native object. This type adds only its
 * constructors and its class object.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSScrollView

    /// <summary>
    /// class NSScrollView. A view that scrolls its document view.
    /// </summary>
    [ObjectiveCClass("NSScrollView", IsNative = true)]
    public class NSScrollView : NSView
    {
        #region Constructors

        public NSScrollView()
            : base()
        {
        }

        public NSScrollView(IntPtr value)
            : base(value)
        {
        }

        /// <summary>
        /// Lets a further subclass pass an init selector and its arguments up through NSView's
        /// matching constructor.
        /// </summary>
        protected NSScrollView(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        #endregion

        #region Class fields

        public static readonly Class NSScrollViewClass = Class.Get(typeof(NSScrollView));

        #endregion
    }

    #endregion
}

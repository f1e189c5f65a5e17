namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSView

    /// <summary>
    /// class NSView. The NSView class is the base of the views a window shows.
    /// </summary>
    [ObjectiveCClass("NSView", IsNative = true)]
    public class NSView : NSObject
    {
        #region Constructors

        public NSView()
            : base()
        {
        }

        public NSView(IntPtr value)
            : base(value)
        {
        }

        protected NSView(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        /// <summary>
        /// The frame is given in the superview's coordinates.
        /// </summary>
        public NSView(NSRect frameRect)
            : base("initWithFrame:", frameRect)
        {
        }

        public NSView(NSCoder decoder)
            : base("initWithCoder:", decoder)
        {
        }

        #endregion

        #region Instance properties

        /// <summary>
        /// Accessor to the window property.
        /// </summary>
        public NSWindow Window
        {
            get
            {
                return this.SendMessage<NSWindow>("window");
            }
        }

        #endregion

        #region Class fields

        public static readonly Class NSViewClass = Class.Get(typeof(NSView));

        #endregion
    }

    #endregion
}

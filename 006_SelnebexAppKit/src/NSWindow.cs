namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSWindow

    /// <summary>
    /// class NSWindow. A window that an app displays on the screen.
    /// </summary>
    [ObjectiveCClass("NSWindow", IsNative = true)]
    public class NSWindow : NSObject
    {
        #region Constructors

        public NSWindow()
            : base()
        {
        }

        public NSWindow(IntPtr value)
            : base(value)
        {
        }

        protected NSWindow(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        #endregion

        #region Instance properties

        #endregion

        #region Class fields

        public static readonly Class NSWindowClass = Class.Get(typeof(NSWindow));

        #endregion
    }

    #endregion
}

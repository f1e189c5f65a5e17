namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSPasteboard

    /// <summary>
    /// class NSPasteboard. An object that transfers data to and from the pasteboard server.
    /// </summary>
    [ObjectiveCClass("NSPasteboard", IsNative = true)]
    public class NSPasteboard : NSObject
    {
        #region Constructors

        public NSPasteboard()
            : base()
        {
        }

        public NSPasteboard(IntPtr value)
            : base(value)
        {
        }

        protected NSPasteboard(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        #endregion

        #region Instance properties

        #endregion

        #region Class fields

        public static readonly Class NSPasteboardClass = Class.Get(typeof(NSPasteboard));

        #endregion
    }

    #endregion
}

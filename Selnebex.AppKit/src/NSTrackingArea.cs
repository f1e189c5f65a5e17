/*
 * Binds the native NSTrackingArea, which has no members beyond construction. An area is built once
 * with all of its settings and then handed to NSView.AddTrackingArea or removed with
 * RemoveTrackingArea.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSTrackingArea

    /// <summary>
    /// class NSTrackingArea. A region of a view that reports the mouse entering and leaving it.
    /// </summary>
    [ObjectiveCClass("NSTrackingArea", IsNative = true)]
    public class NSTrackingArea : NSObject
    {
        #region Constructors

        public NSTrackingArea()
            : base()
        {
        }

        public NSTrackingArea(IntPtr value)
            : base(value)
        {
        }

        protected NSTrackingArea(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        /// <summary>
        /// All four values go to initWithRect:options:owner:userInfo: in that order. The owner
        /// receives the mouse events, the rect is in the view's coordinates, and options is a
        /// combination of NSTrackingAreaOptions flags.
        /// </summary>
        public NSTrackingArea(NSRect rect, NSTrackingAreaOptions options, Id owner, NSDictionary userInfo)
            : base("initWithRect:options:owner:userInfo:", rect, options, owner, userInfo)
        {
        }

        #endregion

        #region Class fields

        public static readonly Class NSTrackingAreaClass = Class.Get(typeof(NSTrackingArea));

        #endregion
    }

    #endregion
}

/*
 * Binds the native NSSplitView as an NSView subclass. All geometry and subview handling come from
 * NSView's members, and this type adds only constructors and its class object, with its
 * instance-property region left empty.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSSplitView

    /// <summary>
    /// class NSSplitView. A view that arranges two or more views in a linear stack.
    /// </summary>
    [ObjectiveCClass("NSSplitView", IsNative = true)]
    public class NSSplitView : NSView
    {
        #region Constructors

        public NSSplitView()
            : base()
        {
        }

        public NSSplitView(IntPtr value)
            : base(value)
        {
        }

        /// <summary>
        /// Forwards an init selector and its arguments to NSView's matching constructor, for use by
        /// subclasses.
        /// </summary>
        protected NSSplitView(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        #endregion

        #region Instance properties

        #endregion

        #region Class fields

        public static readonly Class NSSplitViewClass = Class.Get(typeof(NSSplitView));

        #endregion
    }

    #endregion
}

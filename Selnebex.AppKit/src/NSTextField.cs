/*
 * Binds the native NSTextField as an NSControl subclass with no members beyond its constructors
 * and its class object. NSSearchField derives from it, and this type's protected selector
 * constructor is the path NSSearchField uses to pass an init selector upward.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSTextField

    /// <summary>
    /// class NSTextField. A control that shows text and lets the user edit it.
    /// </summary>
    [ObjectiveCClass("NSTextField", IsNative = true)]
    public class NSTextField : NSControl
    {
        #region Constructors

        public NSTextField()
            : base()
        {
        }

        public NSTextField(IntPtr value)
            : base(value)
        {
        }

        protected NSTextField(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        #endregion

        #region Class fields

        public static readonly Class NSTextFieldClass = Class.Get(typeof(NSTextField));

        #endregion
    }

    #endregion
}

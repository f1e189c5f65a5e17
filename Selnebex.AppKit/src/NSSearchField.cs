/*
 * Binds the native NSSearchField on top of NSTextField and adds no members of its own. The
 * constructors pass straight to NSTextField's, and NSSearchFieldClass is the class object that
 * class-level messages for this type would use.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSSearchField

    /// <summary>
    /// class NSSearchField. A text field for entering search terms.
    /// </summary>
    [ObjectiveCClass("NSSearchField", IsNative = true)]
    public class NSSearchField : NSTextField
    {
        #region Constructors

        public NSSearchField()
            : base()
        {
        }

        public NSSearchField(IntPtr value)
            : base(value)
        {
        }

        protected NSSearchField(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        #endregion

        #region Class fields

        /// <summary>
        /// Computed once, when the type is first initialized.
        /// </summary>
        public static readonly Class NSSearchFieldClass = Class.Get(typeof(NSSearchField));

        #endregion
    }

    #endregion
}

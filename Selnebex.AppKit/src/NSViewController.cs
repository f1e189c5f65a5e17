/*
 * Binds the native NSViewController with its constructors and class object only. A controller is
 * made either empty or from a nib name and bundle through initWithNibName:bundle:, which the base
 * selector constructor sends. No view accessors are bound in this type.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSViewController

    /// <summary>
    /// class NSViewController. A controller that manages a view.
    /// </summary>
    [ObjectiveCClass("NSViewController", IsNative = true)]
    public class NSViewController : NSObject
    {
        #region Constructors

        public NSViewController()
            : base()
        {
        }

        public NSViewController(IntPtr value)
            : base(value)
        {
        }

        /// <summary>
        /// Lets a subclass send a different init selector through NSObject's selector constructor.
        /// </summary>
        protected NSViewController(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        /// <summary>
        /// Either argument may be nil.
        /// </summary>
        public NSViewController(NSString nibNameOrNil, NSBundle nibBundleOrNil)
            : base("initWithNibName:bundle:", nibNameOrNil, nibBundleOrNil)
        {
        }

        #endregion

        #region Instance properties

        #endregion

        #region Class fields

        public static readonly Class NSViewControllerClass = Class.Get(typeof(NSViewController));

        #endregion
    }

    #endregion
}

/*
 * Binds the native NSToolbarItem with its constructors and class object only. The
 * instance-property region is empty, so an item's state can be neither read nor set through this
 * type.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSToolbarItem

    /// <summary>
    /// class NSToolbarItem. A single item that appears in a window's toolbar.
    /// </summary>
    [ObjectiveCClass("NSToolbarItem", IsNative = true)]
    public class NSToolbarItem : NSObject
    {
        #region Constructors

        public NSToolbarItem()
            : base()
        {
        }

        public NSToolbarItem(IntPtr value)
            : base(value)
        {
        }

        protected NSToolbarItem(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        /// <summary>
        /// Sends initWithItemIdentifier: through the base selector constructor. The identifier is
        /// what a toolbar uses to tell its items apart.
        /// </summary>
        public NSToolbarItem(NSString itemIdentifier)
            : base("initWithItemIdentifier:", itemIdentifier)
        {
        }

        #endregion

        #region Instance properties

        #endregion

        #region Class fields

        public static readonly Class NSToolbarItemClass = Class.Get(typeof(NSToolbarItem));

        #endregion
    }

    #endregion
}

/*
 * Wraps the Objective-C NSTrackingSeparatorToolbarItem, a toolbar item that tracks one divider of
 * an NSSplitView. The tracked divider is the pair SplitView plus DividerIndex, and the class
 * factory sets both at creation. Each property forwards one selector to the native item. The
 * constructors chain to NSToolbarItem.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSTrackingSeparatorToolbarItem

    /// <summary>
    /// Class NSTrackingSeparatorToolbarItem. A tracking separator toolbar item is a toolbar item that tracks the divider of an NSSplitView.
    /// </summary>
    /// <remarks>
    /// <para>See the NSTrackingSeparatorToolbarItem class reference docs.</para>
    /// </remarks>
    [ObjectiveCClass("NSTrackingSeparatorToolbarItem", IsNative = false)]
    public class NSTrackingSeparatorToolbarItem : NSToolbarItem
    {
        #region Constructors

        /// <summary>
        /// Plain native init; SplitView and DividerIndex must be set afterwards for the item to
        /// track a divider.
        /// </summary>
        public NSTrackingSeparatorToolbarItem()
            : base()
        {
        }

        /// <summary>
        /// Wraps an existing native item; no init selector is sent.
        /// </summary>
        public NSTrackingSeparatorToolbarItem(IntPtr value)
            : base(value)
        {
        }

        /// <summary>
        /// Passes the toolbar item identifier to the NSToolbarItem constructor; no split view or
        /// divider is set.
        /// </summary>
        public NSTrackingSeparatorToolbarItem(NSString itemIdentifier)
            : base(itemIdentifier)
        {
        }

        /// <summary>
        /// Lets subclasses choose another init selector and pass its arguments straight to the
        /// base.
        /// </summary>
        protected NSTrackingSeparatorToolbarItem(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        #endregion

        #region Class methods

        /// <summary>
        /// Method TrackingSeparatorToolbarItemWithIdentifier:splitView:dividerIndex:.
        /// </summary>
        [ObjectiveCMessage("trackingSeparatorToolbarItemWithIdentifier:splitView:dividerIndex:")]
        public static NSTrackingSeparatorToolbarItem TrackingSeparatorToolbarItemWithIdentifierSplitViewDividerIndex(NSString identifier, NSSplitView splitView, NSInteger divider)
        {
            // Builds the item natively with its identifier, split view and divider in one class
            // message; the attribute above names the same selector that is sent here.
            return NSTrackingSeparatorToolbarItemClass.SendMessage<NSTrackingSeparatorToolbarItem>("trackingSeparatorToolbarItemWithIdentifier:splitView:dividerIndex:", identifier, splitView, divider);
        }

        #endregion

        #region Instance methods

        #endregion

        #region Instance properties

        /// <summary>
        /// Accessor to the dividerIndex property.
        /// </summary>
        public NSInteger DividerIndex
        {
            // Index among the split view's dividers; 0 is the divider between the first and second
            // subviews.
            get
            {
                return this.SendMessage<NSInteger>("dividerIndex");
            }
            set
            {
                // Changing the index moves the tracking to another divider of the same SplitView.
                this.SendMessage("setDividerIndex:", value);
            }
        }

        /// <summary>
        /// Accessor to the splitView property.
        /// </summary>
        public NSSplitView SplitView
        {
            get
            {
                // The split view whose divider this item follows; it is read together with
                // DividerIndex.
                return this.SendMessage<NSSplitView>("splitView");
            }
            set
            {
                // Replacing the split view keeps the current DividerIndex, which then counts
                // dividers of the new view.
                this.SendMessage("setSplitView:", value);
            }
        }

        #endregion

        #region Class fields

        /// <summary>
        /// Class object used by the factory.
        /// </summary>
        public static readonly Class NSTrackingSeparatorToolbarItemClass = Class.Get(typeof(NSTrackingSeparatorToolbarItem));

        #endregion
    }

    #endregion
}

/*
 * Wraps the Objective-C NSSplitViewController, a view controller that manages an ordered list of
 * NSSplitViewItem panes inside a split view. Each method and property forwards one selector to the
 * native controller and converts the reply. AddSplitViewItem, InsertSplitViewItemAtIndex and
 * RemoveSplitViewItem edit the same list that SplitViewItems exposes, and setting SplitViewItems
 * replaces that list as a whole. The splitView: methods send the native controller's own
 * split-view delegate answers, so managed code can ask what the controller would reply for a given
 * divider or subview.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSSplitViewController

    /// <summary>
    /// class NSSplitViewController. The NSSplitViewController class allows you to hierarchically nest collections of sibling views, which are subviews of a split view.
    /// </summary>
    /// <remarks>
    /// <para>See the NSSplitViewController class reference docs.</para>
    /// </remarks>
    [ObjectiveCClass("NSSplitViewController", IsNative = true)]
    public class NSSplitViewController : NSViewController
    {
        #region Constructors

        /// <summary>
        /// Plain native init with default nib settings.
        /// </summary>
        public NSSplitViewController()
            : base()
        {
        }

        /// <summary>
        /// Wraps an existing native controller; no init selector is sent.
        /// </summary>
        public NSSplitViewController(IntPtr value)
            : base(value)
        {
        }

        /// <summary>
        /// Lets subclasses choose another init selector and pass its arguments straight to the
        /// base.
        /// </summary>
        protected NSSplitViewController(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        /// <summary>
        /// Passes the nib name and bundle unchanged to the NSViewController constructor.
        /// </summary>
        public NSSplitViewController(NSString nibNameOrNil, NSBundle nibBundleOrNil)
            : base(nibNameOrNil, nibBundleOrNil)
        {
        }

        #endregion

        #region Class methods

        #endregion

        #region Instance methods

        /// <summary>
        /// Method SplitViewItemForViewController:.
        /// </summary>
        public NSSplitViewItem SplitViewItemForViewController(NSViewController viewController)
        {
            // Finds the item whose view controller is the one given.
            return this.SendMessage<NSSplitViewItem>("splitViewItemForViewController:", viewController);
        }

        /// <summary>
        /// Method AddSplitViewItem:.
        /// </summary>
        public void AddSplitViewItem(NSSplitViewItem splitViewItem)
        {
            // Appends at the end of the list that SplitViewItems returns.
            this.SendMessage("addSplitViewItem:", splitViewItem);
        }

        /// <summary>
        /// Method InsertSplitViewItem:atIndex:.
        /// </summary>
        public void InsertSplitViewItemAtIndex(NSSplitViewItem splitViewItem, NSInteger index)
        {
            // Inserts at a position in the same list; for example, index 0 places the item before
            // every existing pane.
            this.SendMessage("insertSplitViewItem:atIndex:", splitViewItem, index);
        }

        /// <summary>
        /// Method RemoveSplitViewItem:.
        /// </summary>
        public void RemoveSplitViewItem(NSSplitViewItem splitViewItem)
        {
            // Takes the item out of the same list.
            this.SendMessage("removeSplitViewItem:", splitViewItem);
        }

        /// <summary>
        /// Method SplitViewAdditionalEffectiveRectOfDividerAtIndex:.
        /// </summary>
        public NSRect SplitViewAdditionalEffectiveRectOfDividerAtIndex(NSSplitView splitView, NSInteger dividerIndex)
        {
            // Returns the controller's extra hit area for the divider; dividerIndex counts
            // dividers, so divider 0 lies between the first and second panes.
            return this.SendMessage<NSRect>("splitView:additionalEffectiveRectOfDividerAtIndex:", splitView, dividerIndex);
        }

        /// <summary>
        /// Method SplitViewCanCollapseSubview:.
        /// </summary>
        public bool SplitViewCanCollapseSubview(NSSplitView splitView, NSView subview)
        {
            // Sends the controller's own split-view delegate answer; the subview is one of the
            // split view's panes.
            return this.SendMessage<bool>("splitView:canCollapseSubview:", splitView, subview);
        }

        /// <summary>
        /// Method SplitViewEffectiveRectForDrawnRectOfDividerAtIndex:.
        /// </summary>
        public NSRect SplitViewEffectiveRectForDrawnRectOfDividerAtIndex(NSSplitView splitView, NSRect proposedEffectiveRect, NSRect drawnRect, NSInteger dividerIndex)
        {
            // Passes the proposed effective rect and the drawn rect of the divider together, and
            // returns the rect that the controller settles on.
            return this.SendMessage<NSRect>("splitView:effectiveRect:forDrawnRect:ofDividerAtIndex:", splitView, proposedEffectiveRect, drawnRect, dividerIndex);
        }

        /// <summary>
        /// Method SplitViewShouldCollapseSubviewForDoubleClickOnDividerAtIndex:.
        /// </summary>
        public bool SplitViewShouldCollapseSubviewForDoubleClickOnDividerAtIndex(NSSplitView splitView, NSView subview, NSInteger dividerIndex)
        {
            // Asks whether a double click on the given divider collapses the given pane.
            return this.SendMessage<bool>("splitView:shouldCollapseSubview:forDoubleClickOnDividerAtIndex:", splitView, subview, dividerIndex);
        }

        /// <summary>
        /// Method SplitViewShouldHideDividerAtIndex:.
        /// </summary>
        public bool SplitViewShouldHideDividerAtIndex(NSSplitView splitView, NSInteger dividerIndex)
        {
            // Sends the controller's answer on whether the divider at this index is hidden.
            return this.SendMessage<bool>("splitView:shouldHideDividerAtIndex:", splitView, dividerIndex);
        }

        /// <summary>
        /// Method ToggleSidebar:.
        /// </summary>
        public void ToggleSidebar(Id sender)
        {
            // Action method with the standard sender parameter, so it can serve as a menu or
            // toolbar action.
            this.SendMessage("toggleSidebar:", sender);
        }

        /// <summary>
        /// Method ValidateUserInterfaceItem:.
        /// </summary>
        public bool ValidateUserInterfaceItem(Id item)
        {
            // Reports whether a user-interface item, such as the one that triggers ToggleSidebar,
            // should be enabled.
            return this.SendMessage<bool>("validateUserInterfaceItem:", item);
        }

        /// <summary>
        /// Method ViewDidLoad.
        /// </summary>
        public virtual void ViewDidLoad()
        {
            // Virtual so subclasses can override it; this base implementation only forwards
            // viewDidLoad to the object.
            this.SendMessage("viewDidLoad");
        }

        #endregion

        #region Instance properties

        /// <summary>
        /// Accessor to the splitView property.
        /// </summary>
        public NSSplitView SplitView
        {
            get
            {
                // Reads the split view that this controller manages.
                return this.SendMessage<NSSplitView>("splitView");
            }
            set
            {
                // Replaces the split view that the controller manages.
                this.SendMessage("setSplitView:", value);
            }
        }

        /// <summary>
        /// Accessor to the splitViewItems property.
        /// </summary>
        public NSArray SplitViewItems
        {
            get
            {
                // Reads the ordered pane list that the add, insert and remove methods change.
                return this.SendMessage<NSArray>("splitViewItems");
            }
            set
            {
                // Replaces the whole pane list in one step, unlike the single-item methods above.
                this.SendMessage("setSplitViewItems:", value);
            }
        }

        /// <summary>
        /// Accessor to the minimumThicknessForInlineSidebars property.
        /// </summary>
        public CGFloat MinimumThicknessForInlineSidebars
        {
            get
            {
                // A CGFloat thickness threshold that applies to inline sidebars.
                return this.SendMessage<CGFloat>("minimumThicknessForInlineSidebars");
            }
            set
            {
                // Sets the inline-sidebar thickness threshold.
                this.SendMessage("setMinimumThicknessForInlineSidebars:", value);
            }
        }

        #endregion

        #region Class fields

        /// <summary>
        /// Class object for this wrapper type.
        /// </summary>
        public static readonly Class NSSplitViewControllerClass = Class.Get(typeof(NSSplitViewController));

        #endregion
    }

    #endregion
}

namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSGroupTouchBarItem

    /// <summary>
    /// class NSGroupTouchBarItem. Group Touch Bar items, or simply groups, aggregate other items together and adjust their spacing to make them look related. Because groups are just Touch Bar items, not an NSTouchBar, they compose well by nesting and map onto common layout scenarios.
    /// </summary>
    /// <remarks>
    /// <para>See the NSGroupTouchBarItem class reference docs.</para>
    /// </remarks>
    [ObjectiveCClass("NSGroupTouchBarItem", IsNative = true)]
    public class NSGroupTouchBarItem : NSTouchBarItem
    {
        #region Constructors

        /// <summary>
        /// Creates a group item with no identifier and no items; use GroupItemWithIdentifierItems
        /// to supply both at once.
        /// </summary>
        public NSGroupTouchBarItem()
            : base()
        {
        }

        public NSGroupTouchBarItem(IntPtr value)
            : base(value)
        {
        }

        protected NSGroupTouchBarItem(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        /// <summary>
        /// Passes the identifier to the "initWithIdentifier:" constructor of NSTouchBarItem.
        /// </summary>
        public NSGroupTouchBarItem(NSString identifier)
            : base(identifier)
        {
        }

        #endregion

        #region Class methods

        /// <summary>
        /// Method GroupItemWithIdentifier:items:.
        /// </summary>
        public static NSGroupTouchBarItem GroupItemWithIdentifierItems(NSString identifier, NSArray items)
        {
            // The items array is handed to the native factory as is, so its element order is the
            // order the items are grouped in.
            return NSGroupTouchBarItemClass.SendMessage<NSGroupTouchBarItem>("groupItemWithIdentifier:items:", identifier, items);
        }

        #endregion

        #region Instance methods

        #endregion

        #region Instance properties

        /// <summary>
        /// Accessor to the customizationLabel property.
        /// </summary>
        public override NSString CustomizationLabel
        {
            get
            {
                return this.SendMessage<NSString>("customizationLabel");
            }
            set
            {
                this.SendMessage("setCustomizationLabel:", value);
            }
        }

        /// <summary>
        /// Accessor to the groupTouchBar property.
        /// </summary>
        public NSTouchBar GroupTouchBar
        {
            get
            {
                // The nested touch bar that holds the grouped items; reading it gives access to
                // the group's contents.
                return this.SendMessage<NSTouchBar>("groupTouchBar");
            }
            set
            {
                this.SendMessage("setGroupTouchBar:", value);
            }
        }

        /// <summary>
        /// Accessor to the viewController property.
        /// </summary>
        public override NSViewController ViewController
        {
            // Overrides the base accessor, whose setter does nothing, so that this type really
            // forwards "setViewController:".
            get
            {
                return this.SendMessage<NSViewController>("viewController");
            }
            set
            {
                this.SendMessage("setViewController:", value);
            }
        }

        #endregion

        #region Class fields

        public static readonly Class NSGroupTouchBarItemClass = Class.Get(typeof(NSGroupTouchBarItem));

        #endregion
    }

    #endregion
}

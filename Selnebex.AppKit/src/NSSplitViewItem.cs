namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSSplitViewItem

    /// <summary>
    /// class NSSplitViewItem. When using a split view controller, each of the resizable portions of the split view must be represented by a split view item.
    /// </summary>
    /// <remarks>
    /// <para>See the NSSplitViewItem class reference docs.</para>
    /// </remarks>
    [ObjectiveCClass("NSSplitViewItem", IsNative = true)]
    public class NSSplitViewItem : NSObject
    {
        #region Constructors

        /// <summary>
        /// Makes an item with no view controller; the class factories below supply one and set the
        /// matching behavior.
        /// </summary>
        public NSSplitViewItem()
            : base()
        {
        }

        public NSSplitViewItem(IntPtr value)
            : base(value)
        {
        }

        protected NSSplitViewItem(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        #endregion

        #region Class methods

        /// <summary>
        /// Method ContentListWithViewController:.
        /// </summary>
        public static NSSplitViewItem ContentListWithViewController(NSViewController viewController)
        {
            // The factories differ only in the behavior they set, which can then be read through
            // Behavior but not changed afterwards.
            return NSSplitViewItemClass.SendMessage<NSSplitViewItem>("contentListWithViewController:", viewController);
        }

        /// <summary>
        /// Method SidebarWithViewController:.
        /// </summary>
        public static NSSplitViewItem SidebarWithViewController(NSViewController viewController)
        {
            return NSSplitViewItemClass.SendMessage<NSSplitViewItem>("sidebarWithViewController:", viewController);
        }

        /// <summary>
        /// Method SplitViewItemWithViewController:.
        /// </summary>
        public static NSSplitViewItem SplitViewItemWithViewController(NSViewController viewController)
        {
            return NSSplitViewItemClass.SendMessage<NSSplitViewItem>("splitViewItemWithViewController:", viewController);
        }

        #endregion

        #region Instance methods

        #endregion

        #region Instance properties

        /// <summary>
        /// Accessor to the automaticMaximumThickness property.
        /// </summary>
        public CGFloat AutomaticMaximumThickness
        {
            get
            {
                return this.SendMessage<CGFloat>("automaticMaximumThickness");
            }
            set
            {
                this.SendMessage("setAutomaticMaximumThickness:", value);
            }
        }

        /// <summary>
        /// Accessor to the behavior property.
        /// </summary>
        public NSSplitViewItemBehavior Behavior
        {
            get
            {
                // Read-only here, because behavior is fixed when the item is created by one of the
                // factories.
                return this.SendMessage<NSSplitViewItemBehavior>("behavior");
            }
        }

        /// <summary>
        /// Accessor to the canCollapse property.
        /// </summary>
        public bool CanCollapse
        {
            get
            {
                return this.SendMessage<bool>("canCollapse");
            }
            set
            {
                this.SendMessage("setCanCollapse:", value);
            }
        }

        /// <summary>
        /// Accessor to the collapsed property.
        /// </summary>
        public bool Collapsed
        {
            get
            {
                // The getter selector uses the native "is" prefix for booleans, while the setter
                // does not.
                return this.SendMessage<bool>("isCollapsed");
            }
            set
            {
                this.SendMessage("setCollapsed:", value);
            }
        }

        /// <summary>
        /// Accessor to the holdingPriority property.
        /// </summary>
        public NSLayoutPriority HoldingPriority
        {
            get
            {
                // NSLayoutPriority decides which pane keeps its size when the window resizes; a
                // higher value holds its thickness more firmly.
                return this.SendMessage<NSLayoutPriority>("holdingPriority");
            }
            set
            {
                this.SendMessage("setHoldingPriority:", value);
            }
        }

        /// <summary>
        /// Accessor to the maximumThickness property.
        /// </summary>
        public CGFloat MaximumThickness
        {
            get
            {
                return this.SendMessage<CGFloat>("maximumThickness");
            }
            set
            {
                this.SendMessage("setMaximumThickness:", value);
            }
        }

        /// <summary>
        /// Accessor to the minimumThickness property.
        /// </summary>
        public CGFloat MinimumThickness
        {
            get
            {
                return this.SendMessage<CGFloat>("minimumThickness");
            }
            set
            {
                this.SendMessage("setMinimumThickness:", value);
            }
        }

        /// <summary>
        /// Accessor to the preferredThicknessFraction property.
        /// </summary>
        public CGFloat PreferredThicknessFraction
        {
            get
            {
                // Given as a fraction of the split view's size, for example 0.25 asks for a
                // quarter of the width.
                return this.SendMessage<CGFloat>("preferredThicknessFraction");
            }
            set
            {
                this.SendMessage("setPreferredThicknessFraction:", value);
            }
        }

        /// <summary>
        /// Accessor to the springLoaded property.
        /// </summary>
        public bool SpringLoaded
        {
            get
            {
                return this.SendMessage<bool>("isSpringLoaded");
            }
            set
            {
                this.SendMessage("setSpringLoaded:", value);
            }
        }

        /// <summary>
        /// Accessor to the viewController property.
        /// </summary>
        public NSViewController ViewController
        {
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

        /// <summary>
        /// Native class handle for the class factory methods.
        /// </summary>
        public static readonly Class NSSplitViewItemClass = Class.Get(typeof(NSSplitViewItem));

        #endregion
    }

    #endregion
}

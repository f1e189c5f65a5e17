namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSTouchBarItem

    /// <summary>
    /// class NSTouchBarItem. A Touch Bar item represents a control that may appear in the system Control Strip or a Touch Bar. Each item contains either a view or a view controller (or both). NSTouchBar objects display a subset of installed items based on system customization and available space.
    /// </summary>
    /// <remarks>
    /// <para>See the NSTouchBarItem class reference docs.</para>
    /// </remarks>
    [ObjectiveCClass("NSTouchBarItem", IsNative = true)]
    public class NSTouchBarItem : NSObject
    {
        #region Constructors

        /// <summary>
        /// Creates an item without an identifier; prefer the identifier constructor, since
        /// identifier is read-only afterwards.
        /// </summary>
        public NSTouchBarItem()
            : base()
        {
        }

        public NSTouchBarItem(IntPtr value)
            : base(value)
        {
        }

        protected NSTouchBarItem(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        /// <summary>
        /// Sends "initWithIdentifier:" explicitly; subclasses reach this constructor through their
        /// own identifier constructors.
        /// </summary>
        public NSTouchBarItem(NSString identifier)
            : base("initWithIdentifier:", identifier)
        {
        }

        #endregion

        #region Class methods

        #endregion

        #region Instance methods

        #endregion

        #region Instance properties

        /// <summary>
        /// Accessor to the NSTouchBarItemIdentifierFixedSpaceSmall property.
        /// </summary>
        public static NSString NSTouchBarItemIdentifierFixedSpaceSmall
        {
            get
            {
                // These identifier constants are read from AppKit exports on every access.
                return ObjectiveCRuntime.GetExtern<NSString>("AppKit", "NSTouchBarItemIdentifierFixedSpaceSmall");
            }
        }

        /// <summary>
        /// Accessor to the NSTouchBarItemIdentifierFixedSpaceLarge property.
        /// </summary>
        public static NSString NSTouchBarItemIdentifierFixedSpaceLarge
        {
            get
            {
                return ObjectiveCRuntime.GetExtern<NSString>("AppKit", "NSTouchBarItemIdentifierFixedSpaceLarge");
            }
        }

        /// <summary>
        /// Accessor to the NSTouchBarItemIdentifierFlexibleSpace property.
        /// </summary>
        public static NSString NSTouchBarItemIdentifierFlexibleSpace
        {
            get
            {
                return ObjectiveCRuntime.GetExtern<NSString>("AppKit", "NSTouchBarItemIdentifierFlexibleSpace");
            }
        }

        /// <summary>
        /// Accessor to the NSTouchBarItemIdentifierOtherItemsProxy property.
        /// </summary>
        public static NSString NSTouchBarItemIdentifierOtherItemsProxy
        {
            get
            {
                // A placeholder identifier that marks where items from other responders in the
                // chain are placed.
                return ObjectiveCRuntime.GetExtern<NSString>("AppKit", "NSTouchBarItemIdentifierOtherItemsProxy");
            }
        }

        /// <summary>
        /// Accessor to the customizationLabel property.
        /// </summary>
        public virtual NSString CustomizationLabel
        {
            // Virtual so subclasses can override it, with each subclass forwarding to its own
            // native property.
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
        /// Accessor to the identifier property.
        /// </summary>
        public NSString Identifier
        {
            get
            {
                // Read-only: set only by the identifier constructor or a factory.
                return this.SendMessage<NSString>("identifier");
            }
        }

        /// <summary>
        /// Accessor to the visible property.
        /// </summary>
        public bool Visible
        {
            get
            {
                return this.SendMessage<bool>("isVisible");
            }
        }

        /// <summary>
        /// Accessor to the view property.
        /// </summary>
        public virtual NSView View
        {
            get
            {
                return this.SendMessage<NSView>("view");
            }
            // The setter discards its value; subclasses that support the property override it and
            // forward the value.
            set
            {
            }
        }

        /// <summary>
        /// Accessor to the viewController property.
        /// </summary>
        public virtual NSViewController ViewController
        {
            get
            {
                return this.SendMessage<NSViewController>("viewController");
            }
            // The setter discards its value; NSGroupTouchBarItem overrides it to forward the value
            // to the native side.
            set
            {
            }
        }

        /// <summary>
        /// Accessor to the visibilityPriority property.
        /// </summary>
        public NSTouchBarItemPriority VisibilityPriority
        {
            get
            {
                // When space is short, items with lower priority are hidden first.
                return this.SendMessage<NSTouchBarItemPriority>("visibilityPriority");
            }
            set
            {
                this.SendMessage("setVisibilityPriority:", value);
            }
        }

        #endregion

        #region Class fields

        /// <summary>
        /// Native class handle resolved once.
        /// </summary>
        public static readonly Class NSTouchBarItemClass = Class.Get(typeof(NSTouchBarItem));

        #endregion
    }

    #endregion
}

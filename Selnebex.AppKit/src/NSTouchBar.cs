namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSTouchBar

    /// <summary>
    /// class NSTouchBar. The Touch Bar is a virtual function row on newer MacBook Pros that supports multitouch and contains buttons that update dynamically depending on the app or context.
    ///     
    ///     For further information on how to use an NSTouchBar object in your app, see Touch Bar Programming Guide and the AppKit Release Notes.
    /// </summary>
    /// <remarks>
    /// <para>See the NSTouchBar class reference docs.</para>
    /// </remarks>
    [ObjectiveCClass("NSTouchBar", IsNative = true)]
    public class NSTouchBar : NSObject
    {
        #region Constructors

        /// <summary>
        /// Creates an empty touch bar; items appear only once identifiers and a delegate or
        /// template items are set.
        /// </summary>
        public NSTouchBar()
            : base()
        {
        }

        public NSTouchBar(IntPtr value)
            : base(value)
        {
        }

        protected NSTouchBar(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        #endregion

        #region Class methods

        #endregion

        #region Instance methods

        /// <summary>
        /// Method ItemForIdentifier:.
        /// </summary>
        public NSTouchBarItem ItemForIdentifier(NSString identifier)
        {
            // Returns the item registered under this identifier; the result for an unknown
            // identifier comes from the native lookup.
            return this.SendMessage<NSTouchBarItem>("itemForIdentifier:", identifier);
        }

        #endregion

        #region Instance properties

        /// <summary>
        /// Accessor to the customizationAllowedItemIdentifiers property.
        /// </summary>
        public NSArray CustomizationAllowedItemIdentifiers
        {
            get
            {
                return this.SendMessage<NSArray>("customizationAllowedItemIdentifiers");
            }
            set
            {
                // Identifiers listed here are the ones the user may add during customization.
                this.SendMessage("setCustomizationAllowedItemIdentifiers:", value);
            }
        }

        /// <summary>
        /// Accessor to the customizationIdentifier property.
        /// </summary>
        public NSString CustomizationIdentifier
        {
            get
            {
                return this.SendMessage<NSString>("customizationIdentifier");
            }
            set
            {
                // Customization is allowed only when this identifier is set, because customized
                // layouts are saved under it.
                this.SendMessage("setCustomizationIdentifier:", value);
            }
        }

        /// <summary>
        /// Accessor to the customizationRequiredItemIdentifiers property.
        /// </summary>
        public NSArray CustomizationRequiredItemIdentifiers
        {
            get
            {
                return this.SendMessage<NSArray>("customizationRequiredItemIdentifiers");
            }
            set
            {
                // Identifiers listed here can never be removed by the user.
                this.SendMessage("setCustomizationRequiredItemIdentifiers:", value);
            }
        }

        /// <summary>
        /// Accessor to the delegate property.
        /// </summary>
        public Id Delegate
        {
            get
            {
                return this.SendMessage<Id>("delegate");
            }
            set
            {
                // The delegate supplies items for identifiers that TemplateItems does not cover.
                this.SendMessage("setDelegate:", value);
            }
        }

        /// <summary>
        /// Accessor to the itemIdentifiers property.
        /// </summary>
        public NSArray ItemIdentifiers
        {
            get
            {
                return this.SendMessage<NSArray>("itemIdentifiers");
            }
            set
            {
                // Array order sets the left-to-right order of the items on the bar.
                this.SendMessage("setItemIdentifiers:", value);
            }
        }

        /// <summary>
        /// Accessor to the principalItemIdentifier property.
        /// </summary>
        public NSString PrincipalItemIdentifier
        {
            get
            {
                return this.SendMessage<NSString>("principalItemIdentifier");
            }
            set
            {
                // The principal item is centered on the bar.
                this.SendMessage("setPrincipalItemIdentifier:", value);
            }
        }

        /// <summary>
        /// Accessor to the visible property.
        /// </summary>
        public bool Visible
        {
            get
            {
                // Read-only, because visibility is decided by the system.
                return this.SendMessage<bool>("isVisible");
            }
        }

        /// <summary>
        /// Accessor to the defaultItemIdentifiers property.
        /// </summary>
        public NSArray DefaultItemIdentifiers
        {
            get
            {
                return this.SendMessage<NSArray>("defaultItemIdentifiers");
            }
            set
            {
                // The layout shown before any user customization and restored when it is reset.
                this.SendMessage("setDefaultItemIdentifiers:", value);
            }
        }

        /// <summary>
        /// Accessor to the templateItems property.
        /// </summary>
        public NSSet TemplateItems
        {
            get
            {
                return this.SendMessage<NSSet>("templateItems");
            }
            set
            {
                // Template items are matched to ItemIdentifiers by identifier, with no delegate
                // call needed.
                this.SendMessage("setTemplateItems:", value);
            }
        }

        #endregion

        #region Class fields

        /// <summary>
        /// Native class handle resolved once.
        /// </summary>
        public static readonly Class NSTouchBarClass = Class.Get(typeof(NSTouchBar));

        #endregion
    }

    #endregion
}

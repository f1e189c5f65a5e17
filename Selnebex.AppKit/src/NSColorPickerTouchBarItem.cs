/*
 * Wraps the Objective-C NSColorPickerTouchBarItem, a Touch Bar item that shows a color and lets
 * the user pick one. Instances come either from the constructors, which chain to NSTouchBarItem,
 * or from the static factories, which send a class selector through NSColorPickerTouchBarItemClass
 * and return the wrapped reply. Each property getter and setter forwards one native selector.
 * Target and Action together name the receiver and the selector that the native item invokes,
 * following AppKit's target-action pattern.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using System.Drawing;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSColorPickerTouchBarItem

    /// <summary>
    /// An NSColorPickerTouchBarItem is a Touch Bar button that displays a color. When the button is chosen a standard color panel is displayed allowing the user to select a color.
    /// </summary>
    /// <remarks>
    /// <para>See the NSColorPickerTouchBarItem class reference docs.</para>
    /// </remarks>
    [ObjectiveCClass("NSColorPickerTouchBarItem", IsNative = true)]
    public class NSColorPickerTouchBarItem : NSTouchBarItem
    {
        #region Constructors

        /// <summary>
        /// Plain native init with no identifier; the identifier constructor below is the one that
        /// sets the item's identifier.
        /// </summary>
        public NSColorPickerTouchBarItem()
            : base()
        {
        }

        /// <summary>
        /// Wraps an existing native item; no init selector is sent.
        /// </summary>
        public NSColorPickerTouchBarItem(IntPtr value)
            : base(value)
        {
        }

        /// <summary>
        /// Lets subclasses choose another init selector and pass its arguments straight to the
        /// base.
        /// </summary>
        protected NSColorPickerTouchBarItem(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        /// <summary>
        /// Goes through NSTouchBarItem's identifier constructor, which runs initWithIdentifier:;
        /// the identifier is what an NSTouchBar uses to find this item.
        /// </summary>
        public NSColorPickerTouchBarItem(NSString identifier)
            : base(identifier)
        {
        }

        #endregion

        #region Class methods

        /// <summary>
        /// Class factory that sends colorPickerWithIdentifier: to the class object, so the native
        /// side builds and initializes the item; it is an alternative to the constructors, not a
        /// wrapper around them.
        /// </summary>
        public static NSColorPickerTouchBarItem ColorPickerWithIdentifier(NSString identifier)
        {
            return NSColorPickerTouchBarItemClass.SendMessage<NSColorPickerTouchBarItem>("colorPickerWithIdentifier:", identifier);
        }

        /// <summary>
        /// Same as ColorPickerWithIdentifier but also passes the image that the native button
        /// shows, through the two-argument selector.
        /// </summary>
        public static NSColorPickerTouchBarItem ColorPickerWithIdentifierButtonImage(NSString identifier, NSImage image)
        {
            return NSColorPickerTouchBarItemClass.SendMessage<NSColorPickerTouchBarItem>("colorPickerWithIdentifier:buttonImage:", identifier, image);
        }

        /// <summary>
        /// Sends a separate class selector for a picker meant for stroke colors; only the
        /// identifier is passed.
        /// </summary>
        public static NSColorPickerTouchBarItem StrokeColorPickerWithIdentifier(NSString identifier)
        {
            return NSColorPickerTouchBarItemClass.SendMessage<NSColorPickerTouchBarItem>("strokeColorPickerWithIdentifier:", identifier);
        }

        /// <summary>
        /// Sends a separate class selector for a picker meant for text colors; only the identifier
        /// is passed.
        /// </summary>
        public static NSColorPickerTouchBarItem TextColorPickerWithIdentifier(NSString identifier)
        {
            return NSColorPickerTouchBarItemClass.SendMessage<NSColorPickerTouchBarItem>("textColorPickerWithIdentifier:", identifier);
        }

        #endregion

        #region Instance methods

        #endregion

        #region Instance properties

        /// <summary>
        /// Accessor to the action property.
        /// </summary>
        public IntPtr Action
        {
            // Returned as a raw IntPtr because the native value is a selector, not an object.
            get
            {
                return this.SendMessage<IntPtr>("action");
            }
            set
            {
                // Pairs with Target: the native item sends this selector to the target when the
                // color changes.
                this.SendMessage("setAction:", value);
            }
        }

        /// <summary>
        /// Accessor to the color property.
        /// </summary>
        public NSColor Color
        {
            get
            {
                // The wrapper holds no copy of the color; each read asks the native item again.
                return this.SendMessage<NSColor>("color");
            }
            set
            {
                this.SendMessage("setColor:", value);
            }
        }

        /// <summary>
        /// Accessor to the customizationLabel property.
        /// </summary>
        public override NSString CustomizationLabel
        {
            // Overrides the virtual base property but sends the same selectors, so the behavior
            // matches NSTouchBarItem.CustomizationLabel.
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
        /// Accessor to the showsAlpha property.
        /// </summary>
        public bool ShowsAlpha
        {
            get
            {
                // Decides whether the picker offers an opacity control.
                return this.SendMessage<bool>("showsAlpha");
            }
            set
            {
                this.SendMessage("setShowsAlpha:", value);
            }
        }

        /// <summary>
        /// Accessor to the target property.
        /// </summary>
        public Id Target
        {
            get
            {
                // Receiver of Action; typed as a raw Id so that any native object can be set.
                return this.SendMessage<Id>("target");
            }
            set
            {
                this.SendMessage("setTarget:", value);
            }
        }

        /// <summary>
        /// Accessor to the colorList property.
        /// </summary>
        public Id ColorList
        {
            get
            {
                // Typed as a raw Id; the value is passed through unchanged in both directions.
                return this.SendMessage<Id>("colorList");
            }
            set
            {
                this.SendMessage("setColorList:", value);
            }
        }

        /// <summary>
        /// Accessor to the enabled property.
        /// </summary>
        public bool Enabled
        {
            get
            {
                // Reads through isEnabled, the Objective-C naming for boolean getters, while the
                // setter uses setEnabled:.
                return this.SendMessage<bool>("isEnabled");
            }
            set
            {
                this.SendMessage("setEnabled:", value);
            }
        }

        #endregion

        #region Class fields

        /// <summary>
        /// Class object that all four factories send their messages to.
        /// </summary>
        public static readonly Class NSColorPickerTouchBarItemClass = Class.Get(typeof(NSColorPickerTouchBarItem));

        #endregion
    }

    #endregion
}

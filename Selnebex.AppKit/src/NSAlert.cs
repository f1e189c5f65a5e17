/*
 * Wraps the native NSAlert class: each property and method sends the Objective-C selector written
 * beside it to the native object through SendMessage and converts the reply to the managed type
 * given. Setters use the selector with a trailing colon, which takes the one argument. The
 * constructors only hand their arguments to NSObject's.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSAlert

    /// <summary>
    /// class NSAlert. A modal alert with a message, an icon and buttons.
    /// </summary>
    [ObjectiveCClass("NSAlert", IsNative = true)]
    public class NSAlert : NSObject
    {
        #region Constructors

        public NSAlert()
            : base()
        {
        }

        public NSAlert(IntPtr value)
            : base(value)
        {
        }

        protected NSAlert(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        #endregion

        #region Instance properties

        public NSAlertStyle AlertStyle
        {
            get
            {
                return this.SendMessage<NSAlertStyle>("alertStyle");
            }
            set
            {
                this.SendMessage("setAlertStyle:", value);
            }
        }

        public NSImage Icon
        {
            get
            {
                return this.SendMessage<NSImage>("icon");
            }
            set
            {
                this.SendMessage("setIcon:", value);
            }
        }

        public NSString MessageText
        {
            get
            {
                return this.SendMessage<NSString>("messageText");
            }
            set
            {
                this.SendMessage("setMessageText:", value);
            }
        }

        #endregion

        #region Instance methods

        /// <summary>
        /// The returned NSButton is the alert's own button for this title, so it can be changed
        /// further after it is added.
        /// </summary>
        public NSButton AddButtonWithTitle(NSString title)
        {
            return this.SendMessage<NSButton>("addButtonWithTitle:", title);
        }

        /// <summary>
        /// runModal blocks until a button ends the alert and replies with a code for that button,
        /// returned here as an NSInteger.
        /// </summary>
        public NSInteger RunModal()
        {
            return this.SendMessage<NSInteger>("runModal");
        }

        #endregion

        #region Class fields

        /// <summary>
        /// Looked up once from this type, whose ObjectiveCClass attribute names the native class.
        /// </summary>
        public static readonly Class NSAlertClass = Class.Get(typeof(NSAlert));

        #endregion
    }

    #endregion
}

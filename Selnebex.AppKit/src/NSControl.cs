/*
 * Wraps the native control class, the base here of buttons, image views and text fields, adding
 * its text value and enabled state. Both are read and written straight through messages, so a
 * change made on the native side is seen on the next read.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSControl

    /// <summary>
    /// class NSControl. A view that shows a value and sends an action when the user acts on it.
    /// </summary>
    [ObjectiveCClass("NSControl", IsNative = true)]
    public class NSControl : NSView
    {
        #region Constructors

        public NSControl()
            : base()
        {
        }

        public NSControl(IntPtr value)
            : base(value)
        {
        }

        protected NSControl(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        #endregion

        #region Instance properties

        /// <summary>
        /// Takes and returns NSString, so a C# string needs an explicit (NSString) cast, as
        /// Bootstrap does for the process name.
        /// </summary>
        public NSString StringValue
        {
            get
            {
                return this.SendMessage<NSString>("stringValue");
            }
            set
            {
                this.SendMessage("setStringValue:", value);
            }
        }

        /// <summary>
        /// The getter sends isEnabled and the setter setEnabled:, following the Objective-C getter
        /// naming.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return this.SendMessage<bool>("isEnabled");
            }
            set
            {
                this.SendMessage("setEnabled:", value);
            }
        }

        #endregion

        #region Class fields

        public static readonly Class NSControlClass = Class.Get(typeof(NSControl));

        #endregion
    }

    #endregion
}

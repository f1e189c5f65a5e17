/*
 * Wraps the native button class so C# code can build a button and get or set its image by
 * Objective-C messages. Every constructor defers to NSControl; the NSRect one runs the native
 * initWithFrame: initializer through the protected selector form.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSButton

    /// <summary>
    /// class NSButton. A control that sends its action when clicked.
    /// </summary>
    [ObjectiveCClass("NSButton", IsNative = true)]
    public class NSButton : NSControl
    {
        #region Constructors

        public NSButton()
            : base()
        {
        }

        public NSButton(IntPtr value)
            : base(value)
        {
        }

        /// <summary>
        /// Lets a subclass run a named native initializer with its arguments, the way the NSRect
        /// constructor does through NSControl.
        /// </summary>
        protected NSButton(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        /// <summary>
        /// The frame is given in the superview's coordinates.
        /// </summary>
        public NSButton(NSRect frameRect)
            : base("initWithFrame:", frameRect)
        {
        }

        #endregion

        #region Instance properties

        /// <summary>
        /// No field backs this: each get and set is one message to the native button.
        /// </summary>
        public NSImage Image
        {
            get
            {
                return this.SendMessage<NSImage>("image");
            }
            set
            {
                this.SendMessage("setImage:", value);
            }
        }

        #endregion

        #region Class fields

        public static readonly Class NSButtonClass = Class.Get(typeof(NSButton));

        #endregion
    }

    #endregion
}

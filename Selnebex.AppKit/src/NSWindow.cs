/*
 * Binds the native NSWindow. Properties map to getter and setter selectors, and methods each send
 * one selector to the window's native object. SetContentSize is the exception: it checks whether
 * the runtime type is NSWindow itself and, for a managed subclass, sends the message to the
 * superclass implementation, so an override can call base without dispatching back into itself.
 * The content view, size limits and frame conversions all act on the live native window, not on
 * managed state.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSWindow

    /// <summary>
    /// class NSWindow. A window that an app displays on the screen.
    /// </summary>
    [ObjectiveCClass("NSWindow", IsNative = true)]
    public class NSWindow : NSObject
    {
        #region Constructors

        public NSWindow()
            : base()
        {
        }

        public NSWindow(IntPtr value)
            : base(value)
        {
        }

        protected NSWindow(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        #endregion

        #region Instance properties

        public NSRect Frame
        {
            get
            {
                return this.SendMessage<NSRect>("frame");
            }
        }

        public NSColor BackgroundColor
        {
            get
            {
                return this.SendMessage<NSColor>("backgroundColor");
            }
            set
            {
                this.SendMessage("setBackgroundColor:", value);
            }
        }

        public bool IsOpaque
        {
            get
            {
                return this.SendMessage<bool>("isOpaque");
            }
            set
            {
                this.SendMessage("setOpaque:", value);
            }
        }

        public NSSize MaxSize
        {
            get
            {
                return this.SendMessage<NSSize>("maxSize");
            }
            set
            {
                this.SendMessage("setMaxSize:", value);
            }
        }

        public NSSize MinSize
        {
            get
            {
                return this.SendMessage<NSSize>("minSize");
            }
            set
            {
                this.SendMessage("setMinSize:", value);
            }
        }

        public virtual NSView ContentView
        {
            get
            {
                return this.SendMessage<NSView>("contentView");
            }
            set
            {
                this.SendMessage("setContentView:", value);
            }
        }

        /// <summary>
        /// Virtual so a subclass can decide whether the window may become key. The base version
        /// reports the native answer.
        /// </summary>
        public virtual bool CanBecomeKeyWindow
        {
            get
            {
                return this.SendMessage<bool>("canBecomeKeyWindow");
            }
        }

        public virtual bool CanBecomeMainWindow
        {
            get
            {
                return this.SendMessage<bool>("canBecomeMainWindow");
            }
        }

        #endregion

        #region Instance methods

        /// <summary>
        /// Runs the init on an instance that is already allocated and returns its Id. The content
        /// rect, style mask, backing type and defer flag are sent in selector order.
        /// </summary>
        public virtual Id InitWithContentRectStyleMaskBackingDefer(NSRect contentRect, NSWindowStyleMask aStyle, NSBackingStoreType bufferingType, bool flag)
        {
            return this.SendMessage<Id>("initWithContentRect:styleMask:backing:defer:", contentRect, aStyle, bufferingType, flag);
        }

        /// <summary>
        /// The two conversions are inverses for the window's style. FrameRectForContentRect adds
        /// the title bar and border around a content rectangle, and ContentRectForFrameRect removes
        /// them.
        /// </summary>
        public virtual NSRect ContentRectForFrameRect(NSRect frameRect)
        {
            return this.SendMessage<NSRect>("contentRectForFrameRect:", frameRect);
        }

        public virtual NSRect FrameRectForContentRect(NSRect contentRect)
        {
            return this.SendMessage<NSRect>("frameRectForContentRect:", contentRect);
        }

        /// <summary>
        /// A managed subclass that overrides it reaches NSWindow's own through base.
        /// </summary>
        public virtual void SetContentSize(NSSize aSize)
        {
            // True only when the object's exact type is NSWindow. A plain send is then enough,
            // because no managed override exists to skip.
            if (this.IsDirectBinding)
            {
                this.SendMessage("setContentSize:", aSize);
            }
            else
            {
                // A plain send would be looked up starting at the subclass's own runtime class,
                // where an override of setContentSize: would be found again. Passing that class to
                // SendMessageSuper starts the lookup at its superclass instead.
                this.SendMessageSuper(Class.Get(this.GetType()), "setContentSize:", aSize);
            }
        }

        public NSEvent NextEventMatchingMask(NSEventMask mask)
        {
            // Removes and returns the next queued event that matches mask, waiting until one
            // arrives.
            return this.SendMessage<NSEvent>("nextEventMatchingMask:", mask);
        }

        public void MakeKeyAndOrderFront(Id sender)
        {
            this.SendMessage("makeKeyAndOrderFront:", sender);
        }

        public void Miniaturize(Id sender)
        {
            this.SendMessage("miniaturize:", sender);
        }

        public void Close()
        {
            this.SendMessage("close");
        }

        public void SetFrameDisplayAnimate(NSRect frameRect, bool displayFlag, bool animateFlag)
        {
            // Sets the frame, redraw and animation in a single call. With animateFlag true the
            // window moves to frameRect gradually, unlike SetFrameOrigin, which moves it at once
            // and keeps its size.
            this.SendMessage("setFrame:display:animate:", frameRect, displayFlag, animateFlag);
        }

        public void SetFrameOrigin(NSPoint aPoint)
        {
            this.SendMessage("setFrameOrigin:", aPoint);
        }

        #endregion

        #region Private properties

        /// <summary>
        /// False for a managed subclass defined in the runtime, whose own class is directly below NSWindow.
        /// </summary>
        private bool IsDirectBinding
        {
            get
            {
                // Compares exact types, so any subclass, however deep, makes this false.
                return this.GetType() == typeof(NSWindow);
            }
        }

        #endregion

        #region Class fields

        /// <summary>
        /// Obtained once for NSWindow itself, whereas SetContentSize asks for the class of the
        /// runtime type each time it runs.
        /// </summary>
        public static readonly Class NSWindowClass = Class.Get(typeof(NSWindow));

        #endregion
    }

    #endregion
}

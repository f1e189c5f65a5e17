/*
 * Binds the native NSView, the base class of NSScrollView and NSSplitView here. Each property maps
 * to a getter selector and, where writable, a setter selector, and each method sends one selector
 * to the view's native object, so no view state is stored on the managed side. The drawing, mouse
 * and tracking-update methods are virtual so a subclass can replace them. Subviews and tracking
 * areas are managed through AddSubview, RemoveFromSuperview, AddTrackingArea and
 * RemoveTrackingArea.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSView

    /// <summary>
    /// class NSView. The NSView class is the base of the views a window shows.
    /// </summary>
    [ObjectiveCClass("NSView", IsNative = true)]
    public class NSView : NSObject
    {
        #region Constructors

        public NSView()
            : base()
        {
        }

        /// <summary>
        /// Passes the pointer straight to NSObject's constructor; no init selector is sent here.
        /// </summary>
        public NSView(IntPtr value)
            : base(value)
        {
        }

        protected NSView(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        /// <summary>
        /// The frame is given in the superview's coordinates.
        /// </summary>
        public NSView(NSRect frameRect)
            : base("initWithFrame:", frameRect)
        {
        }

        /// <summary>
        /// Initializes the view through initWithCoder:, the path used for views decoded from an
        /// archive.
        /// </summary>
        public NSView(NSCoder decoder)
            : base("initWithCoder:", decoder)
        {
        }

        #endregion

        #region Instance properties

        public NSWindow Window
        {
            get
            {
                return this.SendMessage<NSWindow>("window");
            }
        }

        public NSView Superview
        {
            get
            {
                return this.SendMessage<NSView>("superview");
            }
        }

        /// <summary>
        /// Unlike Bounds, which is in the view's own coordinates, setting Frame both moves and
        /// resizes the view in its superview. SetFrameSize changes only the size and keeps the
        /// origin.
        /// </summary>
        public NSRect Frame
        {
            get
            {
                return this.SendMessage<NSRect>("frame");
            }
            set
            {
                this.SendMessage("setFrame:", value);
            }
        }

        public NSRect Bounds
        {
            get
            {
                return this.SendMessage<NSRect>("bounds");
            }
            set
            {
                this.SendMessage("setBounds:", value);
            }
        }

        public bool IsHidden
        {
            get
            {
                return this.SendMessage<bool>("isHidden");
            }
            set
            {
                this.SendMessage("setHidden:", value);
            }
        }

        public NSAutoresizingMask AutoresizingMask
        {
            get
            {
                return this.SendMessage<NSAutoresizingMask>("autoresizingMask");
            }
            set
            {
                this.SendMessage("setAutoresizingMask:", value);
            }
        }

        /// <summary>
        /// A proxy that animates the changes made through it where animation is supported.
        /// </summary>
        public NSView Animator
        {
            get
            {
                return this.SendMessage<NSView>("animator");
            }
        }

        #endregion

        #region Instance methods

        /// <summary>
        /// Sends initWithFrame: to an instance that already exists and returns the reply as Id. An
        /// Objective-C init may return a different object than the receiver, so use the returned
        /// value.
        /// </summary>
        public virtual Id InitWithFrame(NSRect frameRect)
        {
            return this.SendMessage<Id>("initWithFrame:", frameRect);
        }

        /// <summary>
        /// Virtual so a subclass can draw its own content. The base version forwards drawRect: with
        /// the rectangle that needs redrawing.
        /// </summary>
        public virtual void DrawRect(NSRect dirtyRect)
        {
            this.SendMessage("drawRect:", dirtyRect);
        }

        /// <summary>
        /// The mouse handlers are virtual so a subclass can react to events. Each base version
        /// forwards the event to the native implementation.
        /// </summary>
        public virtual void MouseDown(NSEvent theEvent)
        {
            this.SendMessage("mouseDown:", theEvent);
        }

        public virtual void MouseEntered(NSEvent theEvent)
        {
            this.SendMessage("mouseEntered:", theEvent);
        }

        public virtual void MouseExited(NSEvent theEvent)
        {
            this.SendMessage("mouseExited:", theEvent);
        }

        /// <summary>
        /// AppKit calls this when the view's geometry changes. An override can remove its old
        /// NSTrackingArea and add one for the current Bounds, which keeps mouseEntered: and
        /// mouseExited: in step with the view's size.
        /// </summary>
        public virtual void UpdateTrackingAreas()
        {
            this.SendMessage("updateTrackingAreas");
        }

        public void AddSubview(NSView aView)
        {
            // Adds aView as the last subview, so it draws above its siblings.
            this.SendMessage("addSubview:", aView);
        }

        public void RemoveFromSuperview()
        {
            this.SendMessage("removeFromSuperview");
        }

        public void SetFrameSize(NSSize newSize)
        {
            this.SendMessage("setFrameSize:", newSize);
        }

        public void ScrollRectToVisible(NSRect aRect)
        {
            this.SendMessage("scrollRectToVisible:", aRect);
        }

        /// <summary>
        /// Display redraws the view immediately, whereas DisplayIfNeeded redraws only the areas
        /// already marked as needing display.
        /// </summary>
        public void Display()
        {
            this.SendMessage("display");
        }

        public void DisplayIfNeeded()
        {
            this.SendMessage("displayIfNeeded");
        }

        /// <summary>
        /// Pairs with RemoveTrackingArea, which must be given the same NSTrackingArea object to
        /// remove it.
        /// </summary>
        public void AddTrackingArea(NSTrackingArea trackingArea)
        {
            this.SendMessage("addTrackingArea:", trackingArea);
        }

        public void RemoveTrackingArea(NSTrackingArea trackingArea)
        {
            this.SendMessage("removeTrackingArea:", trackingArea);
        }

        #endregion

        #region Class fields

        public static readonly Class NSViewClass = Class.Get(typeof(NSView));

        #endregion
    }

    #endregion
}

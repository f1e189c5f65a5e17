/*
 * Provides a borderless, transparent window whose visible content is an AppWindowFrame view
 * wrapping whatever view the app assigns as content. Setting ContentView creates and installs the
 * frame view the first time, then places the assigned view inside it, sized to the content rect
 * and resizing with the window. The getter hands back that inner view, not the frame.
 * SetContentSize turns a requested inner size into a frame size, and the two rect conversions use
 * WINDOW_FRAME_PADDING as the border between frame and content.
 */
using System;
using Selnebex;
using Selnebex.AppKit;
using Selnebex.Foundation;

namespace StyleGuard
{
	[ObjectiveCClass]
	public class AppWindow : NSWindow
	{
		private static readonly Class AppWindowClass = Class.Get(typeof(AppWindow));
		public static readonly float WINDOW_FRAME_PADDING = 0.0f;

		NSView childContentView;

		public AppWindow()
		{
		}

		public AppWindow(IntPtr nativePointer) : base(nativePointer)
		{
		}

		[ObjectiveCMessage("initWithContentRect:styleMask:backing:defer:")]
		public override Id InitWithContentRectStyleMaskBackingDefer(NSRect aContentRect, NSWindowStyleMask aWindowStyle, NSBackingStoreType aBufferingType, bool aDeferCreation)
		{
			// The style mask is always replaced with borderless, whatever the caller passes in
			// aWindowStyle.
			base.SendMessageSuper(AppWindowClass, "initWithContentRect:styleMask:backing:defer:", new object[] {aContentRect, NSWindowStyleMask.NSWindowStyleMaskBorderless, aBufferingType, aDeferCreation});

			// A clear, non-opaque window means only what the frame view paints shows on screen.
			this.IsOpaque = false;
			this.BackgroundColor = NSColor.ClearColor;

			return this;
		}

		void MainWindowChanged(NSNotification notification)
		{
		}

		[ObjectiveCMessage("setContentSize:")]
		public override void SetContentSize(NSSize newSize)
		{
			// The frame view grows or shrinks by the same amount as the requested change of the
			// inner view. Example: inner 400x300, frame 400x300, request 500x300 gives chrome
			// 100x0 and a frame of 500x300.
			NSSize chromeSize = newSize;
			NSSize childBounds = childContentView.Bounds.size;
			chromeSize.width -= childBounds.width;
			chromeSize.height -= childBounds.height;

			AppWindowFrame frame = (AppWindowFrame)base.ContentView;
			NSSize frameSize = frame.Bounds.size;
			frameSize.width += chromeSize.width;
			frameSize.height += chromeSize.height;

			base.SetContentSize(frameSize);
		}

		public override NSView ContentView
		{
			[ObjectiveCMessage("contentView")]
			get
			{
				return childContentView;
			}
			[ObjectiveCMessage("setContentView:")]
			set
			{
				// Assigning the current view again returns early instead of removing and re-adding
				// it.
				if (childContentView != null && childContentView.IsEqual(value))
				{
					return;
				}

				NSRect windowFrame = this.Frame;
				// The inner view's frame is in the frame view's coordinates, so the window's
				// screen origin is dropped.
				windowFrame.origin = NSPoint.NSZeroPoint;
				// The frame view is created only if none is found yet, so later assignments reuse
				// it.
				AppWindowFrame frame = base.ContentView != null ? (AppWindowFrame)base.ContentView.Superview : null;
				if (frame == null)
				{
					frame = new AppWindowFrame();
					frame.InitWithFrame(windowFrame);
					base.SendMessageSuper(AppWindowClass, "setContentView:", new Object[] {frame});
				}
				if (childContentView != null)
				{
					// The old inner view is detached, so the frame holds one content view at a
					// time.
					childContentView.RemoveFromSuperview();
				}
				childContentView = value;
				childContentView.Frame = this.ContentRectForFrameRect(windowFrame);
				// With every margin and both sizes flexible, the inner view follows the frame view
				// as the window resizes.
				childContentView.AutoresizingMask = NSAutoresizingMask.NSViewWidthSizable | NSAutoresizingMask.NSViewHeightSizable | NSAutoresizingMask.NSViewMinXMargin | NSAutoresizingMask.NSViewMaxXMargin | NSAutoresizingMask.NSViewMinYMargin | NSAutoresizingMask.NSViewMaxYMargin;
				frame.AddSubview(childContentView);
			}
		}

		/// <summary>
		/// AppKit does not let borderless windows become key or main by default, so both are forced
		/// to true.
		/// </summary>
		public override bool CanBecomeKeyWindow
		{
			[ObjectiveCMessage("canBecomeKeyWindow")]
			get
			{
				return true;
			}
		}

		public override bool CanBecomeMainWindow
		{
			[ObjectiveCMessage("canBecomeMainWindow")]
			get
			{
				return true;
			}
		}

		[ObjectiveCMessage("contentRectForFrameRect:")]
		public override NSRect ContentRectForFrameRect(NSRect windowFrame)
		{
			windowFrame.origin = NSPoint.NSZeroPoint;
			return NSRect.NSInsetRect(windowFrame, WINDOW_FRAME_PADDING, WINDOW_FRAME_PADDING);
		}
		[ObjectiveCMessage("frameRectForContentRect:")]
		public override NSRect FrameRectForContentRect(NSRect windowContentRect)
		{
			return NSRect.NSInsetRect(windowContentRect, -WINDOW_FRAME_PADDING, -WINDOW_FRAME_PADDING);
		}
	}
}

/*
 * Acts as the root view of AppWindow. It paints a background image and lets the user drag the
 * borderless window. DrawRect picks one of four images from whether the application is active and
 * the delegate's isSinglePageView flag, clears its bounds and draws the image stretched over them.
 * MouseDown runs its own event loop that moves the window until the button is released.
 */
using System;
using Selnebex;
using Selnebex.AppKit;
using Selnebex.Foundation;

namespace StyleGuard
{
	[ObjectiveCClass]
	public class AppWindowFrame : NSView
	{
		private static readonly Class AppWindowFrameClass = Class.Get(typeof(AppWindowFrame));

		public string BackgroundImageFileName = "bgbook1.png";

		public AppWindowFrame()
		{
		}

		public AppWindowFrame(IntPtr nativePointer) : base(nativePointer)
		{
		}

		[ObjectiveCMessage("initWithFrame:")]
		public override Id InitWithFrame(NSRect frame)
		{
			// The pointer returned by the superclass initializer becomes this object's native
			// pointer.
			NativePointer = base.SendMessageSuper<IntPtr>(AppWindowFrameClass, "initWithFrame:", new object[] {frame});
			return this;
		}

		[ObjectiveCMessage("drawRect:")]
		public override void DrawRect(NSRect dirtyRect)
		{
			try
			{
				AppDelegate appDele	= (AppDelegate)NSApplication.SharedApplication.Delegate;

				// Inactive-app variants use the "_noFocus" images, and single-page mode uses the
				// single-page images.
				if (NSApplication.SharedApplication.IsActive) {
					BackgroundImageFileName = (!appDele.isSinglePageView) ? "bgbook1.png" : "bgBookRedSingleWhite.png";
				} else {
					BackgroundImageFileName = (!appDele.isSinglePageView) ? "bgbook1_noFocus.png" : "bgBookRedSingleWhite_noFocus.png";
				}

				// Clearing first keeps any area the image leaves uncovered transparent.
				NSColor.ClearColor.Set();

				AppKitFramework.NSRectFill (Bounds);

				NSImage img = Util.GetImage (BackgroundImageFileName);
				// NSZeroRect as the source rect draws the whole image, and a fraction of 1 draws
				// it fully opaque.
				img.DrawInRectFromRectOperationFraction (Bounds, NSRect.NSZeroRect, NSCompositingOperation.NSCompositeSourceOver, 1);
			}
			catch(Exception exc) {
				// Any failure, such as a delegate of another type or a missing image, is only
				// logged, and the frame is left unpainted.
				Console.WriteLine ("[ERROR] DrawRect: {0}, {1}", BackgroundImageFileName, exc.Message);
			}
		}

		[ObjectiveCMessage("mouseDown:")]
		public override void MouseDown(NSEvent theEvent)
		{
			NSWindow window = this.Window;
			// The press point is turned into screen coordinates once, using the window frame at
			// the time of the press.
			NSPoint mouseDownOnScreen = ConvertPointFromBaseToScreen(window, theEvent.LocationInWindow);
			NSRect windowFrame = window.Frame;

			// This loop blocks and pulls only drag and left-up events. Each move is measured from
			// the original press against the original frame, so offsets do not add up. Example:
			// press at screen (300,200), drag to (320,190) moves the origin by +20,-10.
			while (true)
			{
				NSEvent nextEvent = window.NextEventMatchingMask(NSEventMask.NSEventMaskLeftMouseDragged | NSEventMask.NSEventMaskLeftMouseUp);
				if (nextEvent.Type == NSEventType.NSEventTypeLeftMouseUp)
					break;

				NSPoint mouseDraggedOnScreen = ConvertPointFromBaseToScreen(window, nextEvent.LocationInWindow);
				NSRect newWindowFrame = windowFrame;
				newWindowFrame.origin.x += mouseDraggedOnScreen.x - mouseDownOnScreen.x;
				newWindowFrame.origin.y += mouseDraggedOnScreen.y - mouseDownOnScreen.y;

				window.SetFrameDisplayAnimate(newWindowFrame, true, false);
			}
		}

		private NSPoint ConvertPointFromBaseToScreen(NSWindow window, NSPoint pointInWindow)
		{
			NSPoint newPoint = new NSPoint();
			NSPoint origin = window.Frame.origin;
			newPoint.x = pointInWindow.x + origin.x;
			newPoint.y = pointInWindow.y + origin.y;
			return newPoint;
		}
	}
}

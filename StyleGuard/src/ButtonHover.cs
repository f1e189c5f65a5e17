/*
 * Builds a button that swaps its image when the pointer enters or leaves it. It loads the file
 * named in ImageMouseEntered or ImageMouseExited through Util.GetImage. It keeps a single tracking
 * area, which it rebuilds each time AppKit asks for tracking areas to be updated.
 */
using System;
using Selnebex;
using Selnebex.AppKit;
using Selnebex.Foundation;

namespace StyleGuard
{
	[ObjectiveCClass]
	public class ButtonHover : NSButton
	{
		NSTrackingArea trackingArea;
		public static readonly Class ButtonHoverClass = Class.Get(typeof(ButtonHover));

		public ButtonHover()
		{
		}

		public ButtonHover(IntPtr nativePointer) : base(nativePointer)
		{
		}

		public ButtonHover(NSRect frameRect) : base(frameRect)
		{
		}

		public string ImageMouseEntered { get; set;}
		public string ImageMouseExited { get; set;}

		[ObjectiveCMessage("initWithFrame:")]
		public override Id InitWithFrame(NSRect frameRect)
		{
			base.SendMessageSuper<IntPtr>(ButtonHoverClass, "initWithFrame:", new object[] {frameRect});
			return this;
		}

		[ObjectiveCMessage("dealloc")]
		public override void Dealloc()
		{
			SendMessageSuper(ButtonHoverClass, "dealloc");
		}

		[ObjectiveCMessage("drawRect:")]
		public override void DrawRect(NSRect aRect)
		{
			SendMessageSuper(ButtonHoverClass, "drawRect:", new object[] {aRect});
		}

		[ObjectiveCMessage("updateTrackingAreas")]
		public override void UpdateTrackingAreas()
		{
			base.SendMessageSuper(ButtonHoverClass, "updateTrackingAreas");
			// The previous area is removed first, so areas do not pile up across updates.
			if (trackingArea != null)
			{
				this.RemoveTrackingArea (trackingArea);
			}

			// Enter and exit events arrive only while the window is key, and the area follows the
			// visible rect.
			NSTrackingAreaOptions trackingOptions = NSTrackingAreaOptions.NSTrackingMouseEnteredAndExited | NSTrackingAreaOptions.NSTrackingActiveInKeyWindow | NSTrackingAreaOptions.NSTrackingInVisibleRect;
			// Because of NSTrackingInVisibleRect, the NSZeroRect given here is ignored, and the
			// area tracks the button's visible bounds.
			trackingArea = new NSTrackingArea (NSRect.NSZeroRect, trackingOptions, this, (NSDictionary)null);
			this.AddTrackingArea (trackingArea);
		}

		[ObjectiveCMessage("mouseEntered:")]
		public override void MouseEntered(NSEvent theEvent)
		{
			Image = Util.GetImage (ImageMouseEntered);
		}

		[ObjectiveCMessage("mouseExited:")]
		public override void MouseExited(NSEvent theEvent)
		{
			Image = Util.GetImage (ImageMouseExited);
		}
	}
}

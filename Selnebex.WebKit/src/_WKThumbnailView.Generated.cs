/*
 * A binding for the _WKThumbnailView NSView, which builds a thumbnail from a WKView and controls
 * its scale, snapshot sizes and snapshot use. A snapshot is requested with RequestSnapshot, and
 * the image is delivered through "_didTakeSnapshot:". Most members simply forward the matching
 * native message; the snapshot and parenting methods are virtual so that subclasses can replace
 * them.
 */
using System;
using Selnebex;
using Selnebex.Foundation;

namespace Selnebex.WebKit
{
	[ObjectiveCClass("_WKThumbnailView", IsNative = false)]
	public class _WKThumbnailView : Selnebex.AppKit.NSView
	{
		public static readonly Class _WKThumbnailViewClass = Class.Get(typeof(_WKThumbnailView));

		#region - Managed section -

		public _WKThumbnailView()
		{
		}

		public _WKThumbnailView(IntPtr nativePointer) : base(nativePointer)
		{
		}

		public _WKThumbnailView(NSCoder decoder) : base("initWithCoder:", decoder)
		{
		}

		/// <summary>
		/// Native initializer that takes a frame and the WKView to draw from; LMWKThumbnailView
		/// instead sends this selector with an LMFakeWKView.
		/// </summary>
		public _WKThumbnailView(NSRect frame, WKView wkView) : base("initWithFrame:fromWKView:", frame, wkView)
		{
		}

		/// <summary>
		/// The scale is a CGFloat passed straight through, and no range is checked on the managed
		/// side.
		/// </summary>
		public Selnebex.ApplicationServices.CGFloat Scale
		{
			get
			{
				
				return base.SendMessage<Selnebex.ApplicationServices.CGFloat>("scale");
			}
			set
			{
				
				base.SendMessage("setScale:", value);
			}
		}

		/// <summary>
		/// Read-only; the size comes from the native object.
		/// </summary>
		public NSSize SnapshotSize
		{
			get
			{
				
				return base.SendMessage<NSSize>("snapshotSize");
			}
		}

		/// <summary>
		/// Both the getter and the setter go to the native object, with no managed clamping.
		/// </summary>
		public NSSize MaximumSnapshotSize
		{
			get
			{
				
				return base.SendMessage<NSSize>("maximumSnapshotSize");
			}
			set
			{
				
				base.SendMessage("setMaximumSnapshotSize:", value);
			}
		}

		public bool ExclusivelyUsesSnapshot
		{
			get
			{
				
				return base.SendMessage<bool>("exclusivelyUsesSnapshot");
			}
			set
			{
				
				base.SendMessage("setExclusivelyUsesSnapshot:", value);
			}
		}

		public bool ShouldKeepSnapshotWhenRemovedFromSuperview
		{
			get
			{
				
				return base.SendMessage<bool>("shouldKeepSnapshotWhenRemovedFromSuperview");
			}
			set
			{
				
				base.SendMessage("setShouldKeepSnapshotWhenRemovedFromSuperview:", value);
			}
		}

		public bool UsesSnapshot
		{
			get
			{
				
				return base.SendMessage<bool>("usesSnapshot");
			}
			set
			{
				
				base.SendMessage("setUsesSnapshot:", value);
			}
		}

		/// <summary>
		/// Virtual so that subclasses can wrap the request; LMWKThumbnailView calls it from
		/// CaptureScreenshot.
		/// </summary>
		public virtual void RequestSnapshot()
		{
			base.SendMessage("requestSnapshot");
		}

		/// <summary>
		/// LMWKThumbnailView overrides this with an ObjectiveCMessage attribute to receive the
		/// image pointer; the base version re-sends the selector to the native object.
		/// </summary>
		public virtual void _DidTakeSnapshot(IntPtr image)
		{
			base.SendMessage("_didTakeSnapshot:", image);
		}

		/// <summary>
		/// Forwards the parenting notification to the native implementation; subclasses may
		/// override it.
		/// </summary>
		public virtual void _ViewWasParented()
		{
			base.SendMessage("_viewWasParented");
		}

		public virtual void _ViewWasUnparented()
		{
			base.SendMessage("_viewWasUnparented");
		}

		#endregion
	}
}

/*
 * Captures an NSImage snapshot of a WKWebView by wrapping the view in an LMFakeWKView, building a
 * _WKThumbnailView over it and requesting a snapshot. The native "_didTakeSnapshot:" callback
 * wraps the image and passes it to the stored completion handler. The static entry point wraps the
 * caller's handler so that the thumbnail view is released when the image arrives.
 */
using System;
using Selnebex;
using Selnebex.AppKit;
using Selnebex.Foundation;

namespace Selnebex.WebKit
{
	[ObjectiveCClass(IsNative = false)]
	public class LMWKThumbnailView : _WKThumbnailView
	{

        public static readonly Class LMWKThumbnailViewClass = Class.Get(typeof(LMWKThumbnailView));

		#region - Managed section -

		public LMWKThumbnailView()
		{
		}

		public LMWKThumbnailView(IntPtr nativePointer) : base(nativePointer)
		{
		}

		public LMWKThumbnailView(WKWebView wkWebView, Action<NSImage> completionHandler)
		{
			// The fake view must exist before the superclass init, which takes it as its WKView
			// argument.
			this.FakeWKView = LMFakeWKView.FakeWKViewWithWKWebView(wkWebView);

			base.SendMessageSuper(LMWKThumbnailViewClass, "initWithFrame:fromWKView:", NSRect.NSZeroRect, FakeWKView);

            // Any exception from this setter is swallowed, so the capture still proceeds.
            try {
                this.ExclusivelyUsesSnapshot = true;
            } catch (Exception) {
            }

			this.m_completionHandler = completionHandler;
		}

		[ObjectiveCMessage("dealloc")]
		public override void Dealloc()
		{
			// Drops the handler and releases the retained fake view, which in turn releases its
			// web view.
			this.m_completionHandler = null;
			this.FakeWKView = null;

			base.SendMessageSuper(LMWKThumbnailViewClass, "dealloc");
		}

		private Action<NSImage> m_completionHandler;

		private LMFakeWKView m_fakeWKView;
		private LMFakeWKView FakeWKView
		{
			get
			{
				return m_fakeWKView;
			}
			set
			{
				m_fakeWKView?.Release();
				m_fakeWKView = null;
				m_fakeWKView = (value != null) ? value.Retain<LMFakeWKView>() : null;
			}
		}

		#endregion

		#region - Native section -

		/// <summary>
		/// A zero image pointer reaches the handler as null; otherwise the image is wrapped and
		/// autoreleased.
		/// </summary>
		[ObjectiveCMessage("_didTakeSnapshot:")]
		public override void _DidTakeSnapshot(IntPtr image)
		{
			NSImage snapshot = null;
			if (image != IntPtr.Zero)
			{
				snapshot = new NSImage(image, NSSize.NSZeroSize);
				if (snapshot != null)
				{
					snapshot = snapshot.Autorelease<NSImage>();
				}
			}
			m_completionHandler?.Invoke(snapshot);
		}

		#endregion

		#region - Static section -

		public static void CaptureScreenshotOfWKWebViewWithCompletionHandler(WKWebView wkWebView, Action<NSImage> completionHandler)
		{
			LMWKThumbnailView thumbnailView = null;
			// thumbnailView is declared first so the lambda can capture it; the lambda releases
			// the view once the snapshot arrives, then forwards the image, which may be null.
			thumbnailView = new LMWKThumbnailView(wkWebView, screenshot =>
			{
				if (thumbnailView != null)
				{
					thumbnailView?.Release();
				}
				completionHandler?.Invoke(screenshot);
			});
			thumbnailView.CaptureScreenshot();
		}

        /// <summary>
        /// Only forwards to RequestSnapshot; the result arrives later through _DidTakeSnapshot.
        /// </summary>
        public void CaptureScreenshot()
        {
            RequestSnapshot();
        }

        #endregion
    }
}

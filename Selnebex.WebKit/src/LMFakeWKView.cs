/*
 * A managed Objective-C class that stands in for a WKView, holding a retained WKWebView and
 * answering the "window" and "pageRef" messages from it. LMWKThumbnailView passes one of these to
 * the thumbnail initializer where a WKView is expected. The web view is set through the WebView
 * property, which manages retain and release, and is released again in dealloc.
 */
using System;
using Selnebex.AppKit;
using Selnebex.Foundation;

namespace Selnebex.WebKit
{
    [ObjectiveCClass("LMFakeWKView", IsNative = false)]
    public class LMFakeWKView : NSObject
    {

        /// <summary>
        /// Class handle used by Dealloc to forward "dealloc" to the superclass implementation.
        /// </summary>
        public static readonly Class LMFakeWKViewClass = Class.Get(typeof(LMFakeWKView));

		#region - Managed section -

		public LMFakeWKView()
		{
		}

		public LMFakeWKView(IntPtr nativePointer) : base(nativePointer)
		{
		}

		private WKWebView m_webView;
		public WKWebView WebView
		{
			get
			{
				return m_webView;
			}
			// Releases any previously held web view, then retains the new one, so this object
			// holds one reference at a time; assigning null only releases.
			set
			{
				m_webView?.Release();
				m_webView = null;
				m_webView = (value != null) ? value.Retain<WKWebView>() : null;
			}
		}

		#endregion

		#region - Native section -

		[ObjectiveCMessage("dealloc")]
        public override void Dealloc()
        {
            // Goes through the setter so the retained web view is released before the native
            // object is freed.
            this.WebView = null;

			base.SendMessageSuper(LMFakeWKViewClass, "dealloc");
		}

		/// <summary>
		/// Always answers null; no thumbnail view is ever supplied.
		/// </summary>
		public NSView _thumbnailView
        {
            [ObjectiveCMessage("_thumbnailView")]
            get { return default(NSView); }
        }

        /// <summary>
        /// Forwards to the wrapped web view's window, or returns null when no web view is set.
        /// </summary>
        public NSWindow Window
        {
            [ObjectiveCMessage("window")]
            get {
                if (this.WebView != null) {
                    return this.WebView.Window;
                }
                return null;
            }
        }

        /// <summary>
        /// Reads the page pointer through WKWebView's "_pageForTesting" message; returns
        /// IntPtr.Zero when no web view is set or the message throws.
        /// </summary>
        public global::System.IntPtr pageRef
        {
            [ObjectiveCMessage("pageRef")]
            get {
                try {
                    if (this.WebView != null) {
                        return this.WebView.SendMessage<global::System.IntPtr>("_pageForTesting");
                    }
                } catch (Exception) {
                }
                return global::System.IntPtr.Zero;
            }
        }

		#endregion

		#region - Static section -

		/// <summary>
		/// Returns an autoreleased instance, so callers that keep it must retain it, as
		/// LMWKThumbnailView's FakeWKView setter does.
		/// </summary>
		public static LMFakeWKView FakeWKViewWithWKWebView(WKWebView webView)
		{
			LMFakeWKView fakeView = new LMFakeWKView
			{
				WebView = webView
			};
			return fakeView.Autorelease<LMFakeWKView>();
		}
		#endregion
	}
}

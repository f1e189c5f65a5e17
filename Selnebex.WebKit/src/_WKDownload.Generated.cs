/*
 * A binding for a _WKDownload object that offers cancellation and read-only access to its request,
 * originating web view, redirect chain and user-initiated flag.
 */
using System;
using Selnebex;
using Selnebex.Foundation;

namespace Selnebex.WebKit
{
	[ObjectiveCClass("_WKDownload", IsNative = false)]
	public class _WKDownload : NSObject
	{
		public static readonly Class _WKDownloadClass = Class.Get(typeof(_WKDownload));

		#region - Managed section -

		public _WKDownload()
		{
		}

		public _WKDownload(IntPtr nativePointer) : base(nativePointer)
		{
		}

		public void Cancel()
		{
			base.SendMessage("cancel");
		}

		public NSURLRequest Request
		{
			get
			{
				
				return base.SendMessage<NSURLRequest>("request");
			}
		}

		public WKWebView OriginatingWebView
		{
			get
			{
				
				return base.SendMessage<WKWebView>("originatingWebView");
			}
		}

		/// <summary>
		/// The redirect chain comes back as a plain NSArray, so elements are not wrapped.
		/// </summary>
		public NSArray RedirectChain
		{
			get
			{
				
				return base.SendMessage<NSArray>("redirectChain");
			}
		}

		public bool WasUserInitiated
		{
			get
			{
				
				return base.SendMessage<bool>("wasUserInitiated");
			}
		}

		#endregion
	}
}

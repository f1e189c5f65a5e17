using System;
using Selnebex;
using Selnebex.AppKit;
using Selnebex.Foundation;

namespace Selnebex.WebKit
{
	/// <summary>
	/// Defines an Objective-C class binding for WebView
	/// </summary>
	[ObjectiveCClass("WebView", IsNative = true)]
	public class WebView : NSView
	{
		public static readonly Class WebViewClass = Class.Get(typeof(WebView));

		#region Constructors

		public WebView() : base()
		{
		}

		public WebView(IntPtr value) : base(value)
		{
		}

		protected WebView(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion
	}
}

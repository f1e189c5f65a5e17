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

		#region Instance properties

		public WebFrame MainFrame
		{
			get
			{
				return this.SendMessage<WebFrame>("mainFrame");
			}
		}

		public DOMDocument MainFrameDocument
		{
			get
			{
				return this.SendMessage<DOMDocument>("mainFrameDocument");
			}
		}

		public NSString MainFrameURL
		{
			get
			{
				return this.SendMessage<NSString>("mainFrameURL");
			}
		}

		/// <summary>
		/// The page's window object; a key set on it is a property of window in the page's script.
		/// </summary>
		public WebScriptObject WindowScriptObject
		{
			get
			{
				return this.SendMessage<WebScriptObject>("windowScriptObject");
			}
		}

		#endregion

		#region Instance methods

		public NSString StringByEvaluatingJavaScriptFromString(NSString script)
		{
			return this.SendMessage<NSString>("stringByEvaluatingJavaScriptFromString:", script);
		}

		public void StopLoading(Id sender)
		{
			this.SendMessage("stopLoading:", sender);
		}

		#endregion
	}
}

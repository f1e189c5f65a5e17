using System;
using Selnebex;
using Selnebex.AppKit;
using Selnebex.Foundation;

namespace Selnebex.WebKit
{
	/// <summary>
	/// Defines an Objective-C class binding for WebFrame, the frame of a web view that loads and holds a page
	/// </summary>
	[ObjectiveCClass("WebFrame", IsNative = true)]
	public class WebFrame : NSObject
	{
		public static readonly Class WebFrameClass = Class.Get(typeof(WebFrame));

		#region Constructors

		public WebFrame() : base()
		{
		}

		public WebFrame(IntPtr value) : base(value)
		{
		}

		protected WebFrame(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion

		#region Instance methods

		/// <summary>
		/// Shows the HTML; relative links of the page resolve against the base URL.
		/// </summary>
		public void LoadHTMLStringBaseURL(NSString str, NSURL URL)
		{
			this.SendMessage("loadHTMLString:baseURL:", str, URL);
		}

		public void LoadRequest(NSURLRequest request)
		{
			this.SendMessage("loadRequest:", request);
		}

		#endregion
	}
}

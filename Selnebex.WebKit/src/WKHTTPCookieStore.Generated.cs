/*
 * A binding for a WebKit cookie store that sets one cookie or an array of cookies, with an
 * optional managed completion callback.
 */
using System;
using Selnebex.Foundation;

namespace Selnebex.WebKit
{
	[ObjectiveCClass(IsNative = false)]
	public class WKHTTPCookieStore : NSObject
	{
		public static readonly Class WKHTTPCookieStoreClass = Class.Get(typeof(WKHTTPCookieStore));

		#region - Managed section -

		public WKHTTPCookieStore()
		{
		}

		public WKHTTPCookieStore(IntPtr nativePointer) : base(nativePointer)
		{
		}

		public void SetCookieCompletionHandler(NSHTTPCookie cookie, Action completionHandler)
		{
			// A null handler sends a null block; the managed block wrapper is disposed when the
			// using scope ends, after the send returns.
			using(Block completionHandlerBlock = (completionHandler != null) ? ObjectiveCRuntime.CreateBlock(completionHandler) : null) {
				base.SendMessage("setCookie:completionHandler:", cookie, completionHandlerBlock);
			}
		}

		public void SetCookiesCompletionHandler(NSArray cookies, Action completionHandler)
		{
			using(Block completionHandlerBlock = (completionHandler != null) ? ObjectiveCRuntime.CreateBlock(completionHandler) : null) {
				base.SendMessage("setCookies:completionHandler:", cookies, completionHandlerBlock);
			}
		}

		#endregion

	}
}

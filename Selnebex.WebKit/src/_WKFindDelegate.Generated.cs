/*
 * An abstract find delegate whose methods are mapped to the native callbacks that report match
 * counts, found matches with their index, and failures.
 */
using Selnebex;
using Selnebex.Foundation;

namespace Selnebex.WebKit
{
	public abstract class _WKFindDelegate
	{
		[ObjectiveCMessage("_webView:didCountMatches:forString:")]
		public abstract void _WebViewDidCountMatchesForString(WKWebView webView, NSUInteger matches, NSString str);

		/// <summary>
		/// matches is unsigned, while matchIndex is a signed NSInteger.
		/// </summary>
		[ObjectiveCMessage("_webView:didFindMatches:forString:withMatchIndex:")]
		public abstract void _WebViewDidFindMatchesForStringWithMatchIndex(WKWebView webView, NSUInteger matches, NSString str, NSInteger matchIndex);

		[ObjectiveCMessage("_webView:didFailToFindString:")]
		public abstract void _WebViewDidFailToFindString(WKWebView webView, NSString str);
	}
}

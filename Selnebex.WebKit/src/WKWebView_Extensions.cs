/*
 * Tears down a WKWebView step by step: it releases and then clears the UI and navigation
 * delegates, removes the user scripts, and stops loading, with each step gated by a flag in
 * WKWebViewDecomissionOptions.
 */
using Selnebex;

namespace Selnebex.WebKit
{
	/// <summary>
	/// Extension methods for the WebView class.
	/// </summary>
	public static class WKWebView_Extensions
	{
		public static void Decomission(this WKWebView webView)
		{
			// All leaves every flag at its default of true, so each step runs.
			webView.Decomission(WKWebViewDecomissionOptions.All);
		}

		public static void Decomission(this WKWebView webView, WKWebViewDecomissionOptions options)
		{
			if (webView == null) {
				return;
			}
			// A null options value falls back to All, the full teardown.
			if (options == null) {
				options = WKWebViewDecomissionOptions.All;
			}
			// First release the delegates
			if (options.ReleaseUIDelegate) {
				// The release must come before nulling, because once the property is cleared the
				// getter no longer returns the delegate to release.
				webView?.UIDelegate?.Release ();
			}
			if (options.NullifyUIDelegate) {
				webView.UIDelegate = null;
			}
			
			if (options.ReleaseNavigationDelegate) {
				webView?.NavigationDelegate?.Release ();
			}
			if (options.NullifyNavigationDelegate) {
				webView.NavigationDelegate = null;
			}

			if (options.RemoveUserScripts) {
				webView?.Configuration?.UserContentController?.RemoveAllUserScripts ();
			}
			
			if (options.StopLoading) {
				webView?.StopLoading ();
			}
		}
	}
}

/*
 * Extensions that send WebView zoom messages only when the view responds to the selector.
 * Otherwise the queries report false and the actions do nothing, so callers need no version
 * checks.
 */
using Selnebex.Foundation;

namespace Selnebex.WebKit
{
    public static class WebView_Extensions
    {
        /// <summary>
        /// Returns false when "canResetPageZoom" is not answered, which reads the same as "cannot
        /// reset".
        /// </summary>
        public static bool CanResetPageZoom(this WebView webView)
        {
            var result = false;
            if (webView.RespondsToSelector("canResetPageZoom")) {
                result = webView.SendMessage<bool>("canResetPageZoom");
            }
            return result;
        }

        /// <summary>
        /// Returns false when "canZoomPageIn" is not answered.
        /// </summary>
        public static bool CanZoomPageIn(this WebView webView)
        {
            var result = false;
            if (webView.RespondsToSelector("canZoomPageIn")) {
                result = webView.SendMessage<bool>("canZoomPageIn");
            }
            return result;
        }

        /// <summary>
        /// Returns false when "canZoomPageOut" is not answered.
        /// </summary>
        public static bool CanZoomPageOut(this WebView webView)
        {
            var result = false;
            if (webView.RespondsToSelector("canZoomPageOut")) {
                result = webView.SendMessage<bool>("canZoomPageOut");
            }
            return result;
        }

        /// <summary>
        /// Quietly does nothing when the selector is unsupported; sender is passed through
        /// unchanged.
        /// </summary>
        public static void ResetPageZoom(this WebView webView, Id sender)
        {
            if (webView.RespondsToSelector("resetPageZoom:")) {
                webView.SendMessage("resetPageZoom:", sender);
            }
        }

        public static void ZoomPageIn(this WebView webView, Id sender)
        {
            if (webView.RespondsToSelector("zoomPageIn:")) {
                webView.SendMessage("zoomPageIn:", sender);
            }
        }

        public static void ZoomPageOut(this WebView webView, Id sender)
        {
            if (webView.RespondsToSelector("zoomPageOut:")) {
                webView.SendMessage("zoomPageOut:", sender);
            }
        }
    }
}

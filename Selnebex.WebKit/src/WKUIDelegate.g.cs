using System;

using Selnebex;
using Selnebex.Utils;
using Selnebex.Foundation;


namespace Selnebex.WebKit {
	[ObjectiveCClass(IsNative=false)]
	public class WKUIDelegate : NSObject {
		
		public static readonly new Class WKUIDelegateClass = Class.Get(typeof(WKUIDelegate));
		
		private const string SELECTOR_STRING_SET_WINDOW_FRAME = "_webView:setWindowFrame:";
		private static readonly IntPtr SELECTOR_SET_WINDOW_FRAME = SelectorExtensions.ToSelector(SELECTOR_STRING_SET_WINDOW_FRAME);

		private const string SELECTOR_STRING_GET_WINDOW_FRAME_WITH_COMPLETION_HANDLER = "_webView:getWindowFrameWithCompletionHandler:";
		private static readonly IntPtr SELECTOR_GET_WINDOW_FRAME_WITH_COMPLETION_HANDLER = SelectorExtensions.ToSelector(SELECTOR_STRING_GET_WINDOW_FRAME_WITH_COMPLETION_HANDLER);

		public delegate WKWebView WebViewCreateWebViewWithConfigurationForNavigationActionWindowFeaturesDelegate(WKWebView webView, WKWebViewConfiguration configuration, WKNavigationAction navigationAction, WKWindowFeatures windowFeatures);

		public WebViewCreateWebViewWithConfigurationForNavigationActionWindowFeaturesDelegate WebViewCreateWebViewWithConfigurationForNavigationActionWindowFeatures = null;

		public delegate void WebViewRunJavaScriptAlertPanelWithMessageInitiatedByFrameCompletionHandlerDelegate(WKWebView webView, NSString message, WKFrameInfo frame, System.Action completionHandler);

		private delegate void WebViewRunJavaScriptAlertPanelWithMessageInitiatedByFrameCompletionHandlerNativeDelegate();

		public WebViewRunJavaScriptAlertPanelWithMessageInitiatedByFrameCompletionHandlerDelegate WebViewRunJavaScriptAlertPanelWithMessageInitiatedByFrameCompletionHandler = null;

		public delegate void WebViewRunJavaScriptConfirmPanelWithMessageInitiatedByFrameCompletionHandlerDelegate(WKWebView webView, NSString message, WKFrameInfo frame, System.Action<bool> completionHandler);

		private delegate void WebViewRunJavaScriptConfirmPanelWithMessageInitiatedByFrameCompletionHandlerNativeDelegate(bool result);

		public WebViewRunJavaScriptConfirmPanelWithMessageInitiatedByFrameCompletionHandlerDelegate WebViewRunJavaScriptConfirmPanelWithMessageInitiatedByFrameCompletionHandler = null;

		public delegate void WebViewRunJavaScriptTextInputPanelWithPromptDefaultTextInitiatedByFrameCompletionHandlerDelegate(WKWebView webView, NSString prompt, NSString defaultText, WKFrameInfo frame, System.Action<NSString> completionHandler);

		private delegate void WebViewRunJavaScriptTextInputPanelWithPromptDefaultTextInitiatedByFrameCompletionHandlerNativeDelegate(IntPtr result);

		public WebViewRunJavaScriptTextInputPanelWithPromptDefaultTextInitiatedByFrameCompletionHandlerDelegate WebViewRunJavaScriptTextInputPanelWithPromptDefaultTextInitiatedByFrameCompletionHandler = null;

		public delegate void WebViewRunOpenPanelWithParametersInitiatedByFrameCompletionHandlerDelegate(WKWebView webView, WKOpenPanelParameters parameters, WKFrameInfo frame, System.Action<NSArray> completionHandler);

		private delegate void WebViewRunOpenPanelWithParametersInitiatedByFrameCompletionHandlerNativeDelegate(IntPtr result);

		public WebViewRunOpenPanelWithParametersInitiatedByFrameCompletionHandlerDelegate WebViewRunOpenPanelWithParametersInitiatedByFrameCompletionHandler = null;

		public delegate void WebViewDidCloseDelegate(WKWebView webView);

		public WebViewDidCloseDelegate WebViewDidClose = null;

		public delegate void _WebViewSetWindowFrameDelegate(WKWebView webView, NSRect windowFrame);

		public _WebViewSetWindowFrameDelegate _WebViewSetWindowFrame = null;

		public delegate void _WebViewGetWindowFrameWithCompletionHandlerDelegate(WKWebView webView, IntPtr completionHandler);

		public _WebViewGetWindowFrameWithCompletionHandlerDelegate _WebViewGetWindowFrameWithCompletionHandler = null;

		public WKUIDelegate() : 
		        base() {
		}
		
		public WKUIDelegate(IntPtr nativePointer) : 
		        base(nativePointer) {
		}
		
		[ObjectiveCMessage("dealloc")]
		public override void Dealloc() {
			this.WebViewCreateWebViewWithConfigurationForNavigationActionWindowFeatures = null;
			this.WebViewRunJavaScriptAlertPanelWithMessageInitiatedByFrameCompletionHandler = null;
			this.WebViewRunJavaScriptConfirmPanelWithMessageInitiatedByFrameCompletionHandler = null;
			this.WebViewRunJavaScriptTextInputPanelWithPromptDefaultTextInitiatedByFrameCompletionHandler = null;
			this.WebViewRunOpenPanelWithParametersInitiatedByFrameCompletionHandler = null;
			this.WebViewDidClose = null;
			this._WebViewSetWindowFrame = null;
			this._WebViewGetWindowFrameWithCompletionHandler = null;
			this.SendMessageSuper(WKUIDelegateClass, "dealloc");
		}
		
		[ObjectiveCMessage("respondsToSelector:")]
		public override bool RespondsToSelector(IntPtr aSelector) {
			if(aSelector == SELECTOR_GET_WINDOW_FRAME_WITH_COMPLETION_HANDLER) {
				if(this._WebViewGetWindowFrameWithCompletionHandler == null) {
					return false;
				}
			}
			else if(aSelector == SELECTOR_SET_WINDOW_FRAME) {
				if(this._WebViewSetWindowFrame == null) {
					return false;
				}
			}
			return this.SendMessageSuper<bool>(WKUIDelegateClass, "respondsToSelector:", aSelector);
		}
		
		[ObjectiveCMessage("webView:createWebViewWithConfiguration:forNavigationAction:windowFeatures:")]
		public WKWebView Private_WebViewCreateWebViewWithConfigurationForNavigationActionWindowFeatures(WKWebView webView, WKWebViewConfiguration configuration, WKNavigationAction navigationAction, WKWindowFeatures windowFeatures) {
			if (this.WebViewCreateWebViewWithConfigurationForNavigationActionWindowFeatures != null) {
				return this.WebViewCreateWebViewWithConfigurationForNavigationActionWindowFeatures(webView, configuration, navigationAction, windowFeatures);
			}
			// If the property listener is null, we must return a 'default' result.;
			return null;
		}
		
		[ObjectiveCMessage("webView:runJavaScriptAlertPanelWithMessage:initiatedByFrame:completionHandler:")]
		public void Private_WebViewRunJavaScriptAlertPanelWithMessageInitiatedByFrameCompletionHandler(WKWebView webView, NSString message, WKFrameInfo frame, IntPtr completionHandler) {
			var completionHandlerDelegate = (WebViewRunJavaScriptAlertPanelWithMessageInitiatedByFrameCompletionHandlerNativeDelegate) WKUtils.GetDelegateForBlock<WebViewRunJavaScriptAlertPanelWithMessageInitiatedByFrameCompletionHandlerNativeDelegate>(completionHandler);
			if (this.WebViewRunJavaScriptAlertPanelWithMessageInitiatedByFrameCompletionHandler != null) {
				this.WebViewRunJavaScriptAlertPanelWithMessageInitiatedByFrameCompletionHandler(webView, message, frame, () =>
				{
					completionHandlerDelegate();
				}
				);
			} else {
				completionHandlerDelegate();
			}
		}
		
		[ObjectiveCMessage("webView:runJavaScriptConfirmPanelWithMessage:initiatedByFrame:completionHandler:")]
		public void Private_WebViewRunJavaScriptConfirmPanelWithMessageInitiatedByFrameCompletionHandler(WKWebView webView, NSString message, WKFrameInfo frame, IntPtr completionHandler) {
			var completionHandlerDelegate = (WebViewRunJavaScriptConfirmPanelWithMessageInitiatedByFrameCompletionHandlerNativeDelegate) WKUtils.GetDelegateForBlock<WebViewRunJavaScriptConfirmPanelWithMessageInitiatedByFrameCompletionHandlerNativeDelegate>(completionHandler);
			if (this.WebViewRunJavaScriptConfirmPanelWithMessageInitiatedByFrameCompletionHandler != null) {
				this.WebViewRunJavaScriptConfirmPanelWithMessageInitiatedByFrameCompletionHandler(webView, message, frame, (result) =>
				{
					completionHandlerDelegate(result);
				}
				);
			} else {
				completionHandlerDelegate(false);
			}
		}
		
		[ObjectiveCMessage("webView:runJavaScriptTextInputPanelWithPrompt:defaultText:initiatedByFrame:completionHandler:")]
		public void Private_WebViewRunJavaScriptTextInputPanelWithPromptDefaultTextInitiatedByFrameCompletionHandler(WKWebView webView, NSString prompt, NSString defaultText, WKFrameInfo frame, IntPtr completionHandler) {
			var completionHandlerDelegate = (WebViewRunJavaScriptTextInputPanelWithPromptDefaultTextInitiatedByFrameCompletionHandlerNativeDelegate) WKUtils.GetDelegateForBlock<WebViewRunJavaScriptTextInputPanelWithPromptDefaultTextInitiatedByFrameCompletionHandlerNativeDelegate>(completionHandler);
			if (this.WebViewRunJavaScriptTextInputPanelWithPromptDefaultTextInitiatedByFrameCompletionHandler != null) {
				this.WebViewRunJavaScriptTextInputPanelWithPromptDefaultTextInitiatedByFrameCompletionHandler(webView, prompt, defaultText, frame, (result) =>
				{
					completionHandlerDelegate(result != null ? result.NativePointer : IntPtr.Zero);
				}
				);
			} else {
				completionHandlerDelegate(IntPtr.Zero);
			}
		}
		
		[ObjectiveCMessage("webView:runOpenPanelWithParameters:initiatedByFrame:completionHandler:")]
		public void Private_WebViewRunOpenPanelWithParametersInitiatedByFrameCompletionHandler(WKWebView webView, WKOpenPanelParameters parameters, WKFrameInfo frame, IntPtr completionHandler) {
			var completionHandlerDelegate = (WebViewRunOpenPanelWithParametersInitiatedByFrameCompletionHandlerNativeDelegate) WKUtils.GetDelegateForBlock<WebViewRunOpenPanelWithParametersInitiatedByFrameCompletionHandlerNativeDelegate>(completionHandler);
			if (this.WebViewRunOpenPanelWithParametersInitiatedByFrameCompletionHandler != null) {
				this.WebViewRunOpenPanelWithParametersInitiatedByFrameCompletionHandler(webView, parameters, frame, (result) =>
				{
					completionHandlerDelegate(result != null ? result.NativePointer : IntPtr.Zero);
				}
				);
			} else {
				completionHandlerDelegate(IntPtr.Zero);
			}
		}
		
		[ObjectiveCMessage("webViewDidClose:")]
		public void Private_WebViewDidClose(WKWebView webView) {
			if (this.WebViewDidClose != null) {
				this.WebViewDidClose(webView);
			}
		}
		
		[ObjectiveCMessage("_webView:setWindowFrame:")]
		public void Private_WebViewSetWindowFrame(WKWebView webView, NSRect windowFrame) {
			if (this._WebViewSetWindowFrame != null) {
				this._WebViewSetWindowFrame(webView, windowFrame);
			}
		}
		
		[ObjectiveCMessage("_webView:getWindowFrameWithCompletionHandler:")]
		public void Private_WebViewGetWindowFrameWithCompletionHandler(WKWebView webView, IntPtr completionHandler) {
			if (this._WebViewGetWindowFrameWithCompletionHandler != null) {
				this._WebViewGetWindowFrameWithCompletionHandler(webView, completionHandler);
			}
		}
	}
}

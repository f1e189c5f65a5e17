/*
 * Bridges WebKit navigation delegate messages to managed code. Each selector-tagged Private_
 * method is the entry point the runtime calls, and it forwards its arguments to the matching
 * public callback field when one is assigned. Plain notifications are simply dropped when their
 * field is null. The three methods that receive a native completion block as a raw pointer either
 * hand the callback a managed Action that forwards to that block, or answer the block themselves
 * with a default. Dealloc clears every callback field before the native object is torn down.
 */
using System;
using Selnebex;

namespace Selnebex.WebKit {
 [ObjectiveCClass(IsNative = false)]
 public class WKNavigationDelegate : Selnebex.Foundation.NSObject
 {
  /// <summary>
  /// Runtime class for this managed type, resolved once when the type loads. Dealloc passes it to
  /// SendMessageSuper.
  /// </summary>
  public static readonly Class WKNavigationDelegateClass = Class.Get(typeof(WKNavigationDelegate));
  /// <summary>
  /// Looked up by name. Only Handle_URLSessionDidReceiveAuthenticationChallenge uses it, as the
  /// receiver for the authentication result together with the raw completion handler pointer.
  /// </summary>
  private static Class RASelnebexTrampolinesClass = Class.Get("RASelnebexTrampolines");
  /// <summary>
  /// Public callback fields, one per navigation selector. A field left null makes the matching
  /// Private_ method either do nothing or answer with a default. Plain assignment replaces any
  /// earlier handler, while += combines them.
  /// </summary>
  public WKNavigationDelegate.WebViewDidCommitNavigationDelegate WebViewDidCommitNavigation;
  public WKNavigationDelegate.WebViewDidFailNavigationWithErrorDelegate WebViewDidFailNavigationWithError;
  public WKNavigationDelegate.WebViewDidFailProvisionalNavigationWithErrorDelegate WebViewDidFailProvisionalNavigationWithError;
  public WKNavigationDelegate.WebViewDidFinishNavigationDelegate WebViewDidFinishNavigation;
  public WKNavigationDelegate.WebViewDidReceiveAuthenticationChallengeCompletionHandlerDelegate WebViewDidReceiveAuthenticationChallengeCompletionHandler;
  public WKNavigationDelegate.WebViewDidReceiveServerRedirectForProvisionalNavigationDelegate WebViewDidReceiveServerRedirectForProvisionalNavigation;
  public WKNavigationDelegate.WebViewDidStartProvisionalNavigationDelegate WebViewDidStartProvisionalNavigation;
  public WKNavigationDelegate.WebViewDecidePolicyForNavigationActionDecisionHandlerDelegate WebViewDecidePolicyForNavigationActionDecisionHandler;
  public WKNavigationDelegate.WebViewDecidePolicyForNavigationResponseDecisionHandlerDelegate WebViewDecidePolicyForNavigationResponseDecisionHandler;
  public WKNavigationDelegate() {
  }
  public WKNavigationDelegate(nint nativePointer) : base(nativePointer) {
  }

  /// <summary>
  /// Public shape of the action-policy callback: the decision is given back by calling
  /// decisionHandler with a policy, which forwards it to the native block.
  /// </summary>
  public delegate void WebViewDecidePolicyForNavigationActionDecisionHandlerDelegate(WKWebView webView, WKNavigationAction navigationAction, System.Action<WKNavigationActionPolicy> decisionHandler);
  /// <summary>
  /// Shape that WKUtils.GetDelegateForBlock turns the native decision block into; it takes only the
  /// policy.
  /// </summary>
  private delegate void WebViewDecidePolicyForNavigationActionDecisionHandlerNativeDelegate(WKNavigationActionPolicy policy);
  public delegate void WebViewDecidePolicyForNavigationResponseDecisionHandlerDelegate(WKWebView webView, WKNavigationResponse navigationResponse, System.Action<WKNavigationResponsePolicy> decisionHandler);
  private delegate void WebViewDecidePolicyForNavigationResponseDecisionHandlerNativeDelegate(WKNavigationResponsePolicy policy);
  public delegate void WebViewDidCommitNavigationDelegate(WKWebView webView, WKNavigation navigation);
  public delegate void WebViewDidFailNavigationWithErrorDelegate(WKWebView webView, WKNavigation navigation, Selnebex.Foundation.NSError error);
  public delegate void WebViewDidFailProvisionalNavigationWithErrorDelegate(WKWebView webView, WKNavigation navigation, Selnebex.Foundation.NSError error);
  public delegate void WebViewDidFinishNavigationDelegate(WKWebView webView, WKNavigation navigation);
  /// <summary>
  /// The completion Action takes a disposition and a credential, which are then passed, along with
  /// the native handler pointer, to the trampoline class.
  /// </summary>
  public delegate void WebViewDidReceiveAuthenticationChallengeCompletionHandlerDelegate(WKWebView webView, Selnebex.Foundation.NSURLAuthenticationChallenge challenge, System.Action<LMNSURLSessionAuthChallengeDisposition, Selnebex.Foundation.NSURLCredential> completionHandler);
  public delegate void WebViewDidReceiveServerRedirectForProvisionalNavigationDelegate(WKWebView webView, WKNavigation navigation);
  public delegate void WebViewDidStartProvisionalNavigationDelegate(WKWebView webView, WKNavigation navigation);

  [ObjectiveCMessage("dealloc")]
  public override void Dealloc() {
   // Every callback field is cleared first, so this object no longer references the managed
   // delegates or anything they capture. Dealloc is then forwarded with this class as the start of
   // the super lookup. Keep the super call last.
   this.WebViewDidCommitNavigation = null;
   this.WebViewDidFailNavigationWithError = null;
   this.WebViewDidFailProvisionalNavigationWithError = null;
   this.WebViewDidFinishNavigation = null;
   this.WebViewDidReceiveAuthenticationChallengeCompletionHandler = null;
   this.WebViewDidReceiveServerRedirectForProvisionalNavigation = null;
   this.WebViewDidStartProvisionalNavigation = null;
   this.WebViewDecidePolicyForNavigationActionDecisionHandler = null;
   this.WebViewDecidePolicyForNavigationResponseDecisionHandler = null;
   this.SendMessageSuper(WKNavigationDelegate.WKNavigationDelegateClass, "dealloc");
  }

  /// <summary>
  /// Each Private_ method is reached through the selector in its ObjectiveCMessage attribute. This
  /// one and the other notification-only methods return nothing to native code, so a null field
  /// just drops the event.
  /// </summary>
  [ObjectiveCMessage("webView:didCommitNavigation:")]
  public void Private_WebViewDidCommitNavigation(WKWebView webView, WKNavigation navigation) {
   WebViewDidCommitNavigation?.Invoke(webView, navigation);
  }

  [ObjectiveCMessage("webView:didFailNavigation:withError:")]
  public void Private_WebViewDidFailNavigationWithError(WKWebView webView, WKNavigation navigation, Selnebex.Foundation.NSError error) {
   WebViewDidFailNavigationWithError?.Invoke(webView, navigation, error);
  }

  [ObjectiveCMessage("webView:didFailProvisionalNavigation:withError:")]
  public void Private_WebViewDidFailProvisionalNavigationWithError(WKWebView webView, WKNavigation navigation, Selnebex.Foundation.NSError error) {
   WebViewDidFailProvisionalNavigationWithError?.Invoke(webView, navigation, error);
  }

  [ObjectiveCMessage("webView:didFinishNavigation:")]
  public void Private_WebViewDidFinishNavigation(WKWebView webView, WKNavigation navigation) {
   WebViewDidFinishNavigation?.Invoke(webView, navigation);
  }

  [ObjectiveCMessage("webView:didReceiveAuthenticationChallenge:completionHandler:")]
  public void Private_WebViewDidReceiveAuthenticationChallengeCompletionHandler(WKWebView webView, Selnebex.Foundation.NSURLAuthenticationChallenge challenge, nint completionHandler) {
   // The field is read once into a local, so the null check and the call see the same delegate
   // even if the field is reassigned or cleared in between.
   WKNavigationDelegate.WebViewDidReceiveAuthenticationChallengeCompletionHandlerDelegate WebViewDidReceiveAuthenticationChallengeCompletionHandler_callback = WebViewDidReceiveAuthenticationChallengeCompletionHandler;
   if (WebViewDidReceiveAuthenticationChallengeCompletionHandler_callback != null) {
    // The callback gets an Action that captures the raw completionHandler pointer; calling it with
    // any disposition and credential forwards them through
    // Handle_URLSessionDidReceiveAuthenticationChallenge. Nothing here calls the native handler
    // for the callback, so the callback is responsible for invoking the Action, now or later.
    WebViewDidReceiveAuthenticationChallengeCompletionHandler_callback(webView, challenge, delegate (LMNSURLSessionAuthChallengeDisposition disposition, Selnebex.Foundation.NSURLCredential credential) { Handle_URLSessionDidReceiveAuthenticationChallenge(disposition, credential, completionHandler); });
   } else {
    // With no callback, the challenge is answered at once with default handling and a null
    // credential.
    Handle_URLSessionDidReceiveAuthenticationChallenge(LMNSURLSessionAuthChallengeDisposition.NSURLSessionAuthChallengePerformDefaultHandling, null, completionHandler);
   }
  }

  [ObjectiveCMessage("webView:didReceiveServerRedirectForProvisionalNavigation:")]
  public void Private_WebViewDidReceiveServerRedirectForProvisionalNavigation(WKWebView webView, WKNavigation navigation) {
   WebViewDidReceiveServerRedirectForProvisionalNavigation?.Invoke(webView, navigation);
  }

  [ObjectiveCMessage("webView:didStartProvisionalNavigation:")]
  public void Private_WebViewDidStartProvisionalNavigation(WKWebView webView, WKNavigation navigation) {
   WebViewDidStartProvisionalNavigation?.Invoke(webView, navigation);
  }

  [ObjectiveCMessage("webView:decidePolicyForNavigationAction:decisionHandler:")]
  public void Private_WebViewDecidePolicyForNavigationActionDecisionHandler(WKWebView webView, WKNavigationAction navigationAction, nint decisionHandler) {
   // The block pointer is wrapped before the callback check, so both branches share one delegate
   // that invokes the native decision block.
   WKNavigationDelegate.WebViewDecidePolicyForNavigationActionDecisionHandlerNativeDelegate decisionHandler_wrapper = (WKNavigationDelegate.WebViewDecidePolicyForNavigationActionDecisionHandlerNativeDelegate)WKUtils.GetDelegateForBlock<WKNavigationDelegate.WebViewDecidePolicyForNavigationActionDecisionHandlerNativeDelegate>(decisionHandler);
   WKNavigationDelegate.WebViewDecidePolicyForNavigationActionDecisionHandlerDelegate WebViewDecidePolicyForNavigationActionDecisionHandler_callback = WebViewDecidePolicyForNavigationActionDecisionHandler;
   if (WebViewDecidePolicyForNavigationActionDecisionHandler_callback != null) {
    // The decision reaches WebKit only when the callback calls the given Action, so the callback
    // may decide asynchronously.
    WebViewDecidePolicyForNavigationActionDecisionHandler_callback(webView, navigationAction, delegate (WKNavigationActionPolicy policy) { decisionHandler_wrapper(policy); });
   } else {
    // With no callback assigned, every navigation action is allowed.
    decisionHandler_wrapper(WKNavigationActionPolicy.WKNavigationActionPolicyAllow);
   }
  }

  [ObjectiveCMessage("webView:decidePolicyForNavigationResponse:decisionHandler:")]
  public void Private_WebViewDecidePolicyForNavigationResponseDecisionHandler(WKWebView webView, WKNavigationResponse navigationResponse, nint decisionHandler) {
   // Same structure as the navigation-action method above, but for responses and response
   // policies.
   WKNavigationDelegate.WebViewDecidePolicyForNavigationResponseDecisionHandlerNativeDelegate decisionHandler_wrapper = (WKNavigationDelegate.WebViewDecidePolicyForNavigationResponseDecisionHandlerNativeDelegate)WKUtils.GetDelegateForBlock<WKNavigationDelegate.WebViewDecidePolicyForNavigationResponseDecisionHandlerNativeDelegate>(decisionHandler);
   WKNavigationDelegate.WebViewDecidePolicyForNavigationResponseDecisionHandlerDelegate WebViewDecidePolicyForNavigationResponseDecisionHandler_callback = WebViewDecidePolicyForNavigationResponseDecisionHandler;
   if (WebViewDecidePolicyForNavigationResponseDecisionHandler_callback != null) {
    WebViewDecidePolicyForNavigationResponseDecisionHandler_callback(webView, navigationResponse, delegate (WKNavigationResponsePolicy policy) { decisionHandler_wrapper(policy); });
   } else {
    // Without a callback, every response is allowed whatever its MIME type or frame.
    decisionHandler_wrapper(WKNavigationResponsePolicy.WKNavigationResponsePolicyAllow);
   }
  }

  /// <summary>
  /// Both the answered path and the default path end here. The disposition, the credential and the
  /// raw block pointer go out in a single message to RASelnebexTrampolinesClass.
  /// </summary>
  private static void Handle_URLSessionDidReceiveAuthenticationChallenge(LMNSURLSessionAuthChallengeDisposition disposition, Selnebex.Foundation.NSURLCredential credential, nint completionHandler) {
   RASelnebexTrampolinesClass.SendMessage("urlSessionDidReceiveAuthenticationChallengeDisposition:credential:completionHandler:", disposition, credential, completionHandler);
  }
 }
}

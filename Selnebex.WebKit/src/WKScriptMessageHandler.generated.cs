/*
 * Receives script messages from a user content controller. The runtime calls the selector-tagged
 * method, which passes the controller and the message to the assigned callback, or drops them when
 * no callback is set.
 */
using System;
using Selnebex;

namespace Selnebex.WebKit {
 [ObjectiveCClass(IsNative = false)]
 public class WKScriptMessageHandler : Selnebex.Foundation.NSObject
 {
  public static readonly Class WKScriptMessageHandlerClass = Class.Get(typeof(WKScriptMessageHandler));
  /// <summary>
  /// A single callback field. Because it is a multicast delegate, += can combine several handlers.
  /// </summary>
  public WKScriptMessageHandler.UserContentControllerDidReceiveScriptMessageDelegate UserContentControllerDidReceiveScriptMessage;
  public WKScriptMessageHandler() {
  }
  public WKScriptMessageHandler(nint nativePointer) : base(nativePointer) {
  }

  public delegate void UserContentControllerDidReceiveScriptMessageDelegate(WKUserContentController userContentController, WKScriptMessage message);

  [ObjectiveCMessage("dealloc")]
  public override void Dealloc() {
   // The callback is cleared before dealloc is forwarded to the superclass, so the dying object
   // stops referencing the managed handler.
   this.UserContentControllerDidReceiveScriptMessage = null;
   this.SendMessageSuper(WKScriptMessageHandler.WKScriptMessageHandlerClass, "dealloc");
  }

  [ObjectiveCMessage("userContentController:didReceiveScriptMessage:")]
  public void Private_UserContentControllerDidReceiveScriptMessage(WKUserContentController userContentController, WKScriptMessage message) {
   UserContentControllerDidReceiveScriptMessage?.Invoke(userContentController, message);
  }
 }
}

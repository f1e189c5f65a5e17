/*
 * Wraps a message posted from page script. Body returns the raw payload object, and each BodyAs
 * property views that payload as one specific Foundation type. The remaining properties read the
 * sender's frame, the handler name and the web view.
 */
using System;
using Selnebex;

namespace Selnebex.WebKit {
 [ObjectiveCClass(IsNative = false)]
 public class WKScriptMessage : Selnebex.Foundation.NSObject
 {
  public static readonly Class WKScriptMessageClass = Class.Get(typeof(WKScriptMessage));
  public WKScriptMessage() {
  }
  public WKScriptMessage(nint nativePointer) : base(nativePointer) {
  }
  public WKScriptMessage(Selnebex.Foundation.NSCoder decoder) : base("initWithCoder:", decoder) {
  }

  /// <summary>
  /// Fetched fresh on every read, and typed as Id because the payload type varies.
  /// </summary>
  public Id Body {
   get {
    return this.SendMessage<Id>("body");
   }
  }

  public Selnebex.Foundation.NSNumber BodyAsNumber {
   get {
    // Body is read twice, once for the null check and once for the cast, so two messages are sent;
    // a null body gives null. Nothing checks the payload's actual type before CastTo, so the
    // caller must pick the view that matches what the script sent. The same pattern repeats in the
    // other BodyAs properties.
    if (this.Body == null) {
     return null;
    }
    return this.Body.CastTo<Selnebex.Foundation.NSNumber>();
   }
  }

  public Selnebex.Foundation.NSString BodyAsString {
   get {
    if (this.Body == null) {
     return null;
    }
    return this.Body.CastTo<Selnebex.Foundation.NSString>();
   }
  }

  public Selnebex.Foundation.NSDate BodyAsDate {
   get {
    if (this.Body == null) {
     return null;
    }
    return this.Body.CastTo<Selnebex.Foundation.NSDate>();
   }
  }

  public Selnebex.Foundation.NSArray BodyAsArray {
   get {
    if (this.Body == null) {
     return null;
    }
    return this.Body.CastTo<Selnebex.Foundation.NSArray>();
   }
  }

  public Selnebex.Foundation.NSDictionary BodyAsDictionary {
   get {
    if (this.Body == null) {
     return null;
    }
    return this.Body.CastTo<Selnebex.Foundation.NSDictionary>();
   }
  }

  public WKFrameInfo FrameInfo {
   get {
    return this.SendMessage<WKFrameInfo>("frameInfo");
   }
  }

  public Selnebex.Foundation.NSString Name {
   get {
    return this.SendMessage<Selnebex.Foundation.NSString>("name");
   }
  }

  public WKWebView WebView {
   get {
    return this.SendMessage<WKWebView>("webView");
   }
  }
 }
}

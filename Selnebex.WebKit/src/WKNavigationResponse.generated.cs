/*
 * Read-only wrapper over a native navigation response. Each property sends its getter selector on
 * every access, so values are never cached.
 */
using System;
using Selnebex;

namespace Selnebex.WebKit {
 [ObjectiveCClass(IsNative = false)]
 public class WKNavigationResponse : Selnebex.Foundation.NSObject
 {
  public static readonly Class WKNavigationResponseClass = Class.Get(typeof(WKNavigationResponse));
  public WKNavigationResponse() {
  }
  public WKNavigationResponse(nint nativePointer) : base(nativePointer) {
  }
  /// <summary>
  /// Builds the object through initWithCoder: from an archive.
  /// </summary>
  public WKNavigationResponse(Selnebex.Foundation.NSCoder decoder) : base("initWithCoder:", decoder) {
  }

  public bool CanShowMIMEType {
   get {
    return this.SendMessage<bool>("canShowMIMEType");
   }
  }

  /// <summary>
  /// The getter selector is isForMainFrame, not the property name.
  /// </summary>
  public bool ForMainFrame {
   get {
    return this.SendMessage<bool>("isForMainFrame");
   }
  }

  public Selnebex.Foundation.NSURLResponse Response {
   get {
    return this.SendMessage<Selnebex.Foundation.NSURLResponse>("response");
   }
  }
 }
}

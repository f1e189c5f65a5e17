/*
 * Wraps a native process pool and exposes two underscore-prefixed properties through their
 * selectors.
 */
using System;
using Selnebex;

namespace Selnebex.WebKit {
 [ObjectiveCClass(IsNative = false)]
 public class WKProcessPool : Selnebex.Foundation.NSObject
 {
  public static readonly Class WKProcessPoolClass = Class.Get(typeof(WKProcessPool));
  public WKProcessPool() {
  }
  public WKProcessPool(nint nativePointer) : base(nativePointer) {
  }
  public WKProcessPool(Selnebex.Foundation.NSCoder decoder) : base("initWithCoder:", decoder) {
  }

  /// <summary>
  /// Write-only, and the setter silently skips the send when the selector is missing, so nothing
  /// here confirms that the policy took effect.
  /// </summary>
  [Obsolete("WARNING: PRIVATE API with silent fail")]
  public Selnebex.Foundation.NSHTTPCookieAcceptPolicy _CookieAcceptPolicy {
   set {
    if (this.RespondsToSelector("_setCookieAcceptPolicy:")) {
     this.SendMessage("_setCookieAcceptPolicy:", value);
    }
   }
  }

  /// <summary>
  /// Unlike _CookieAcceptPolicy, neither accessor checks RespondsToSelector before sending its
  /// message.
  /// </summary>
  [Obsolete("WARNING: PRIVATE API")]
  public Id _DownloadDelegate {
   get {
    return this.SendMessage<Id>("_downloadDelegate");
   }
   set {
    this.SendMessage("_setDownloadDelegate:", value);
   }
  }
 }
}

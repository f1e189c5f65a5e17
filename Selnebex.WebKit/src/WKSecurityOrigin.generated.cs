/*
 * Read-only view of a security origin's host, port and protocol, each fetched by sending its
 * selector on every access.
 */
using System;
using Selnebex;

namespace Selnebex.WebKit {
 [ObjectiveCClass(IsNative = false)]
 public class WKSecurityOrigin : Selnebex.Foundation.NSObject
 {
  public static readonly Class WKSecurityOriginClass = Class.Get(typeof(WKSecurityOrigin));
  public WKSecurityOrigin() {
  }
  public WKSecurityOrigin(nint nativePointer) : base(nativePointer) {
  }
  public WKSecurityOrigin(Selnebex.Foundation.NSCoder decoder) : base("initWithCoder:", decoder) {
  }

  public Selnebex.Foundation.NSString Host {
   get {
    return this.SendMessage<Selnebex.Foundation.NSString>("host");
   }
  }

  /// <summary>
  /// Returned as NSInteger, the native integer type, not as a C# int.
  /// </summary>
  public Selnebex.Foundation.NSInteger Port {
   get {
    return this.SendMessage<Selnebex.Foundation.NSInteger>("port");
   }
  }

  public Selnebex.Foundation.NSString Protocol {
   get {
    return this.SendMessage<Selnebex.Foundation.NSString>("protocol");
   }
  }
 }
}

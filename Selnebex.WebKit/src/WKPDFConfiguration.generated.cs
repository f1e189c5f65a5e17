/*
 * Wraps a PDF configuration whose only property, Rect, is read with rect and written with setRect:
 * on each access, with no local copy.
 */
using System;
using Selnebex;

namespace Selnebex.WebKit {
 [ObjectiveCClass(IsNative = false)]
 public class WKPDFConfiguration : Selnebex.Foundation.NSObject
 {
  public static readonly Class WKPDFConfigurationClass = Class.Get(typeof(WKPDFConfiguration));
  public WKPDFConfiguration() {
  }
  public WKPDFConfiguration(nint nativePointer) : base(nativePointer) {
  }

  public Selnebex.ApplicationServices.CGRect Rect {
   get {
    return this.SendMessage<Selnebex.ApplicationServices.CGRect>("rect");
   }
   set {
    this.SendMessage("setRect:", value);
   }
  }
 }
}

/*
 * Wraps snapshot settings, the capture rectangle and the output width, both read and written
 * through their selectors on every access.
 */
using System;
using Selnebex;

namespace Selnebex.WebKit {
 [ObjectiveCClass(IsNative = false)]
 public class WKSnapshotConfiguration : Selnebex.Foundation.NSObject
 {
  public static readonly Class WKSnapshotConfigurationClass = Class.Get(typeof(WKSnapshotConfiguration));
  public WKSnapshotConfiguration() {
  }
  public WKSnapshotConfiguration(nint nativePointer) : base(nativePointer) {
  }

  public Selnebex.ApplicationServices.CGRect Rect {
   get {
    return this.SendMessage<Selnebex.ApplicationServices.CGRect>("rect");
   }
   set {
    this.SendMessage("setRect:", value);
   }
  }

  /// <summary>
  /// The width travels as an NSNumber object rather than a CGFloat, so the setter takes an object
  /// reference and the getter returns one.
  /// </summary>
  public Selnebex.Foundation.NSNumber SnapshotWidth {
   get {
    return this.SendMessage<Selnebex.Foundation.NSNumber>("snapshotWidth");
   }
   set {
    this.SendMessage("setSnapshotWidth:", value);
   }
  }
 }
}

/*
 * Exposes the two selection flags of a native open-panel parameters object.
 */
using System;
using Selnebex;

namespace Selnebex.WebKit {
 [ObjectiveCClass(IsNative = false)]
 public class WKOpenPanelParameters : Selnebex.Foundation.NSObject
 {
  public static readonly Class WKOpenPanelParametersClass = Class.Get(typeof(WKOpenPanelParameters));
  public WKOpenPanelParameters() {
  }
  public WKOpenPanelParameters(nint nativePointer) : base(nativePointer) {
  }
  public WKOpenPanelParameters(Selnebex.Foundation.NSCoder decoder) : base("initWithCoder:", decoder) {
  }

  public bool AllowsMultipleSelection {
   get {
    return this.SendMessage<bool>("allowsMultipleSelection");
   }
  }

  public bool AllowsDirectories {
   get {
    // RespondsToSelector is checked first, so a runtime without allowsDirectories yields false
    // instead of receiving an unknown selector. A false result therefore does not tell the two
    // cases apart.
    return this.RespondsToSelector("allowsDirectories") && this.SendMessage<bool>("allowsDirectories");
   }
  }
 }
}

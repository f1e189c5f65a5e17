/*
 * Gets and sets web view preference flags and the minimum font size by sending the matching
 * selector on each access. The public properties send unconditionally, while the
 * underscore-prefixed ones first check RespondsToSelector, since their selectors may be absent
 * from the runtime.
 */
using System;
using Selnebex;

namespace Selnebex.WebKit {
 [ObjectiveCClass(IsNative = false)]
 public class WKPreferences : Selnebex.Foundation.NSObject
 {
  public static readonly Class WKPreferencesClass = Class.Get(typeof(WKPreferences));
  public WKPreferences() {
  }
  public WKPreferences(nint nativePointer) : base(nativePointer) {
  }
  public WKPreferences(Selnebex.Foundation.NSCoder decoder) : base("initWithCoder:", decoder) {
  }

  /// <summary>
  /// The value is passed as CGFloat, matching the native getter and setter type.
  /// </summary>
  public Selnebex.ApplicationServices.CGFloat MinimumFontSize {
   get {
    return this.SendMessage<Selnebex.ApplicationServices.CGFloat>("minimumFontSize");
   }
   set {
    this.SendMessage("setMinimumFontSize:", value);
   }
  }

  /// <summary>
  /// Marked Obsolete so that callers get a compiler warning; the selectors are still sent exactly
  /// as for the other flags.
  /// </summary>
  [Obsolete("Deprecated since 10.15")]
  public bool JavaEnabled {
   get {
    return this.SendMessage<bool>("javaEnabled");
   }
   set {
    this.SendMessage("setJavaEnabled:", value);
   }
  }

  public bool JavaScriptCanOpenWindowsAutomatically {
   get {
    return this.SendMessage<bool>("javaScriptCanOpenWindowsAutomatically");
   }
   set {
    this.SendMessage("setJavaScriptCanOpenWindowsAutomatically:", value);
   }
  }

  public bool JavaScriptEnabled {
   get {
    return this.SendMessage<bool>("javaScriptEnabled");
   }
   set {
    this.SendMessage("setJavaScriptEnabled:", value);
   }
  }

  [Obsolete("Deprecated since 10.15")]
  public bool PlugInsEnabled {
   get {
    return this.SendMessage<bool>("plugInsEnabled");
   }
   set {
    this.SendMessage("setPlugInsEnabled:", value);
   }
  }

  /// <summary>
  /// When the runtime lacks the selector, the getter returns false and the setter does nothing. A
  /// set followed by a get can therefore read false with no error raised. The same holds for the
  /// two properties below.
  /// </summary>
  public bool _DeveloperExtrasEnabled {
   get {
    return this.RespondsToSelector("_developerExtrasEnabled") && this.SendMessage<bool>("_developerExtrasEnabled");
   }
   set {
    if (this.RespondsToSelector("_setDeveloperExtrasEnabled:")) {
     this.SendMessage("_setDeveloperExtrasEnabled:", value);
    }
   }
  }

  public bool _AllowFileAccessFromFileURLs {
   get {
    return this.RespondsToSelector("_allowFileAccessFromFileURLs") && this.SendMessage<bool>("_allowFileAccessFromFileURLs");
   }
   set {
    if (this.RespondsToSelector("_setAllowFileAccessFromFileURLs:")) {
     this.SendMessage("_setAllowFileAccessFromFileURLs:", value);
    }
   }
  }

  public bool _UniversalAccessFromFileURLsAllowed {
   get {
    return this.RespondsToSelector("_universalAccessFromFileURLsAllowed") && this.SendMessage<bool>("_universalAccessFromFileURLsAllowed");
   }
   set {
    if (this.RespondsToSelector("_setUniversalAccessFromFileURLsAllowed:")) {
     this.SendMessage("_setUniversalAccessFromFileURLsAllowed:", value);
    }
   }
  }
 }
}

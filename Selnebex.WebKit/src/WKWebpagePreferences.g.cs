using System;

using Selnebex;
using Selnebex.Utils;
using Selnebex.Foundation;


namespace Selnebex.WebKit {
	[ObjectiveCClass(IsNative=false)]
	public class WKWebpagePreferences : NSObject {
		
		public static readonly new Class WKWebpagePreferencesClass = Class.Get(typeof(WKWebpagePreferences));
		
		public WKWebpagePreferences() : 
		        base() {
		}
		
		public WKWebpagePreferences(IntPtr nativePointer) : 
		        base(nativePointer) {
		}
		
		public WKContentMode PreferredContentMode {
			get {
				return this.SendMessage<WKContentMode>("preferredContentMode");
			}
			set {
				this.SendMessage("setPreferredContentMode:", value);
			}
		}
		
		public bool AllowsContentJavaScript {
			get {
				return this.SendMessage<bool>("allowsContentJavaScript");
			}
			set {
				this.SendMessage("setAllowsContentJavaScript:", value);
			}
		}
	}
}

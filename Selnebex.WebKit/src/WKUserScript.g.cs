using System;

using Selnebex;
using Selnebex.Utils;
using Selnebex.Foundation;


namespace Selnebex.WebKit {
	[ObjectiveCClass(IsNative=false)]
	public partial class WKUserScript : NSObject {
		
		public static readonly new Class WKUserScriptClass = Class.Get(typeof(WKUserScript));
		
		public WKUserScript() : 
		        base() {
		}
		
		public WKUserScript(IntPtr nativePointer) : 
		        base(nativePointer) {
		}
		
		public WKUserScript(NSCoder decoder) : 
		        base("initWithCoder:", decoder) {
		}
		
		public WKUserScript(NSString source, WKUserScriptInjectionTime injectionTime, bool forMainFrameOnly) : 
		        base("initWithSource:injectionTime:forMainFrameOnly:", source, injectionTime, forMainFrameOnly) {
		}
		
		public NSString Source {
			get {
				return this.SendMessage<NSString>("source");
			}
		}
		
		public WKUserScriptInjectionTime InjectionTime {
			get {
				return this.SendMessage<WKUserScriptInjectionTime>("injectionTime");
			}
		}
		
		public bool ForMainFrameOnly {
			get {
				return this.SendMessage<bool>("isForMainFrameOnly");
			}
		}
	}
}

using System;

using Selnebex;
using Selnebex.Utils;
using Selnebex.Foundation;


namespace Selnebex.WebKit {
	[ObjectiveCClass(IsNative=false)]
	public partial class WKUserContentController : NSObject {
		
		public static readonly new Class WKUserContentControllerClass = Class.Get(typeof(WKUserContentController));
		
		public WKUserContentController() : 
		        base() {
		}
		
		public WKUserContentController(IntPtr nativePointer) : 
		        base(nativePointer) {
		}
		
		public WKUserContentController(NSCoder decoder) : 
		        base("initWithCoder:", decoder) {
		}
		
		public void AddScriptMessageHandlerName(Id scriptMessageHandler, NSString name) {
			this.SendMessage("addScriptMessageHandler:name:", scriptMessageHandler, name);
		}
		
		public void AddUserScript(WKUserScript userScript) {
			this.SendMessage("addUserScript:", userScript);
		}
		
		public void RemoveAllUserScripts() {
			this.SendMessage("removeAllUserScripts");
		}
		
		public void RemoveScriptMessageHandlerForName(NSString name) {
			this.SendMessage("removeScriptMessageHandlerForName:", name);
		}
		
		public NSArray UserScripts {
			get {
				return this.SendMessage<NSArray>("userScripts");
			}
		}

        public static WKUserContentController UserContentController {
            get 
			{
                return new WKUserContentController().Autorelease<WKUserContentController>();
			}
		}
	}
}

/*
 * Creates an autoreleased user script through the WKUserScript factory, adds it to this
 * controller, and hands back that script.
 */
using Selnebex;
using Selnebex.Utils;
using Selnebex.Foundation;

namespace Selnebex.WebKit
{
    public partial class WKUserContentController
    {
        public WKUserScript AddUserScriptWithSourceInjectionTimeForMainFrameOnly(NSString source, WKUserScriptInjectionTime injectionTime, bool forMainFrameOnly)
        {
            var script = WKUserScript.UserScriptWithSourceInjectionTimeForMainFrameOnly(source, injectionTime, forMainFrameOnly);
            this.AddUserScript(script);
            // The returned script is the same instance the controller was just given.
            return script;
        }
    }
}

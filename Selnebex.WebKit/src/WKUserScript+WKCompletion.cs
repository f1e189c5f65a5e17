/*
 * Gives WKUserScript a static factory that runs the initializing constructor and autoreleases the
 * new object.
 */
using Selnebex;
using Selnebex.Utils;
using Selnebex.Foundation;

namespace Selnebex.WebKit
{
    public partial class WKUserScript
    {
        public static WKUserScript UserScriptWithSourceInjectionTimeForMainFrameOnly(NSString source, WKUserScriptInjectionTime injectionTime, bool forMainFrameOnly)
        {
            // Autorelease is typed back to WKUserScript, so callers need no cast.
            return new WKUserScript(source, injectionTime, forMainFrameOnly).Autorelease<WKUserScript>();
        }
    }
}

/*
 * Names the content mode a web view requests; it is sent as an int on 32-bit targets and as a long
 * on 64-bit ones.
 */
namespace Selnebex.WebKit
{
	/// <summary>
	/// Defines the WKContentMode type.
	/// </summary>
	[ObjectiveCUnderlyingType(typeof(int), Is64Bits = false)]
	[ObjectiveCUnderlyingType(typeof(long), Is64Bits = true)]
	public enum WKContentMode : long
	{
		WKContentModeRecommended = 0,
		WKContentModeMobile = 1,
		WKContentModeDesktop = 2,
	}
}

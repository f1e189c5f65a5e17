/*
 * Answers whether a navigation response is cancelled, allowed or downloaded; it travels as an int
 * or a long depending on pointer width.
 */
namespace Selnebex.WebKit
{
	/// <summary>
	/// Defines the WKNavigationResponsePolicy type.
	/// </summary>
	[ObjectiveCUnderlyingType(typeof(int), Is64Bits = false)]
	[ObjectiveCUnderlyingType(typeof(long), Is64Bits = true)]
	public enum WKNavigationResponsePolicy : long
	{
		WKNavigationResponsePolicyCancel = 0,
		WKNavigationResponsePolicyAllow = 1,
		WKNavigationResponsePolicyDownload = 2,
	}
}

/*
 * Answers whether a navigation action is cancelled, allowed or downloaded; it travels as an int or
 * a long depending on pointer width.
 */
namespace Selnebex.WebKit
{
	/// <summary>
	/// Defines the WKNavigationActionPolicy type.
	/// </summary>
	[ObjectiveCUnderlyingType(typeof(int), Is64Bits = false)]
	[ObjectiveCUnderlyingType(typeof(long), Is64Bits = true)]
	public enum WKNavigationActionPolicy : long
	{
		WKNavigationActionPolicyCancel = 0,
		WKNavigationActionPolicyAllow = 1,
		WKNavigationActionPolicyDownload = 2,
	}
}

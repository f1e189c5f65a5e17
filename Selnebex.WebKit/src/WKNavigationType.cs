/*
 * Tells what started a navigation; it is sent as an int or a long depending on pointer width.
 */
namespace Selnebex.WebKit
{
	/// <summary>
	/// Defines the WKNavigationType type.
	/// </summary>
	[ObjectiveCUnderlyingType(typeof(int), Is64Bits = false)]
	[ObjectiveCUnderlyingType(typeof(long), Is64Bits = true)]
	public enum WKNavigationType : long
	{
		WKNavigationTypeLinkActivated = 0,
		WKNavigationTypeFormSubmitted = 1,
		WKNavigationTypeBackForward = 2,
		WKNavigationTypeReload = 3,
		WKNavigationTypeFormResubmitted = 4,
		/// <summary>
		/// This member is -1, so the underlying type must stay signed.
		/// </summary>
		WKNavigationTypeOther = -1,
	}
}

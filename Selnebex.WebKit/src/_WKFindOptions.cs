/*
 * Holds find options as bit flags that combine with OR; the value is sent as a 32-bit or 64-bit
 * unsigned integer depending on pointer width.
 */
namespace Selnebex.WebKit
{
	/// <summary>
	/// Defines the _WKFindOptions type.
	/// </summary>
	[ObjectiveCUnderlyingType(typeof(uint), Is64Bits = false)]
	[ObjectiveCUnderlyingType(typeof(ulong), Is64Bits = true)]
	public enum _WKFindOptions : ulong
	{
		/// <summary>
		/// Each member is a single bit, so CaseInsensitive | WrapAround is 1 + 16 = 17.
		/// </summary>
		_WKFindOptionsCaseInsensitive = 1 << 0,
		_WKFindOptionsAtWordStarts = 1 << 1,
		_WKFindOptionsTreatMedialCapitalAsWordStart = 1 << 2,
		_WKFindOptionsBackwards = 1 << 3,
		_WKFindOptionsWrapAround = 1 << 4,
		_WKFindOptionsShowOverlay = 1 << 5,
		_WKFindOptionsShowFindIndicator = 1 << 6,
		_WKFindOptionsShowHighlight = 1 << 7,
	}
}

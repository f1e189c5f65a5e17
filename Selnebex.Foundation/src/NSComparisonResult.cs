using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines the NSComparisonResult enumeration: how two values are ordered.
	/// </summary>
	[ObjectiveCUnderlyingType(typeof(int), Is64Bits = false)]
	[ObjectiveCUnderlyingType(typeof(long), Is64Bits = true)]
	public enum NSComparisonResult : long
	{
		NSOrderedAscending = -1,
		NSOrderedSame = 0,
		NSOrderedDescending = 1,
	}
}

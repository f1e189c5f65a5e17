namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines the NSStringEncoding type.
	/// </summary>
	[ObjectiveCUnderlyingType(typeof(uint), Is64Bits = false)]
	[ObjectiveCUnderlyingType(typeof(ulong), Is64Bits = true)]
	public enum NSStringEncoding : ulong
	{
		NSUTF8StringEncoding = 4,
	}
}

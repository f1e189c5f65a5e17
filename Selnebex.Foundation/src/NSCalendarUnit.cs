namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines the NSCalendarUnit type: flags naming the components of a date.
	/// </summary>
	[ObjectiveCUnderlyingType(typeof(uint), Is64Bits = false)]
	[ObjectiveCUnderlyingType(typeof(ulong), Is64Bits = true)]
	public enum NSCalendarUnit : ulong
	{
		NSYearCalendarUnit = 4,
		NSMonthCalendarUnit = 8,
		NSDayCalendarUnit = 16,
		NSHourCalendarUnit = 32,
		NSMinuteCalendarUnit = 64,
		NSSecondCalendarUnit = 128,
	}
}

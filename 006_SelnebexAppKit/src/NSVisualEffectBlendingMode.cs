namespace Selnebex.AppKit
{
	/// <summary>
	/// Defines the NSVisualEffectBlendingMode type.
	/// </summary>
	[ObjectiveCUnderlyingType(typeof(int), Is64Bits = false)]
	[ObjectiveCUnderlyingType(typeof(long), Is64Bits = true)]
	public enum NSVisualEffectBlendingMode : long
	{
		NSVisualEffectBlendingModeBehindWindow = 0,
		NSVisualEffectBlendingModeWithinWindow = 1,
	}
}

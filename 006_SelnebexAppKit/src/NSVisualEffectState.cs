namespace Selnebex.AppKit
{
	/// <summary>
	/// Defines the NSVisualEffectState type.
	/// </summary>
	[ObjectiveCUnderlyingType(typeof(int), Is64Bits = false)]
	[ObjectiveCUnderlyingType(typeof(long), Is64Bits = true)]
	public enum NSVisualEffectState : long
	{
		NSVisualEffectStateFollowsWindowActiveState = 0,
		NSVisualEffectStateActive = 1,
		NSVisualEffectStateInactive = 2,
	}
}

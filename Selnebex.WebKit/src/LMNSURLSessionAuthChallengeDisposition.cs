/*
 * Lists the ways to answer an authentication challenge. The attributes make it travel as a 32-bit
 * int on 32-bit targets and as a 64-bit long on 64-bit ones.
 */
namespace Selnebex.WebKit
{
	/// <summary>
	/// Defines the LMNSURLSessionAuthChallengeDisposition type.
	/// </summary>
	[ObjectiveCUnderlyingType(typeof(int), Is64Bits = false)]
	[ObjectiveCUnderlyingType(typeof(long), Is64Bits = true)]
	public enum LMNSURLSessionAuthChallengeDisposition : long
	{
		NSURLSessionAuthChallengeUseCredential = 0,
		NSURLSessionAuthChallengePerformDefaultHandling = 1,
		NSURLSessionAuthChallengeCancelAuthenticationChallenge = 2,
		NSURLSessionAuthChallengeRejectProtectionSpace = 3,
	}
}

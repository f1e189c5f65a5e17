/*
 * Lists the three cookie acceptance policies as unsigned values stored in a ulong, with uint named
 * as the native type on 32-bit targets.
 */
namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines the NSHTTPCookieAcceptPolicy type.
	/// </summary>
	[ObjectiveCUnderlyingType(typeof(uint), Is64Bits = false)]
	[ObjectiveCUnderlyingType(typeof(ulong), Is64Bits = true)]
	public enum NSHTTPCookieAcceptPolicy : ulong
	{
		NSHTTPCookieAcceptPolicyAlways = 0,
		NSHTTPCookieAcceptPolicyNever = 1,
		NSHTTPCookieAcceptPolicyOnlyFromMainDocumentDomain = 2,
	}
}

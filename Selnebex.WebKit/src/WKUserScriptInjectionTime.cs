/*
 * Chooses whether a user script runs at document start or at document end; it crosses as an int or
 * a long depending on pointer width.
 */
namespace Selnebex.WebKit
{
	/// <summary>
	/// Defines the WKUserScriptInjectionTime type.
	/// </summary>
	[ObjectiveCUnderlyingType(typeof(int), Is64Bits = false)]
	[ObjectiveCUnderlyingType(typeof(long), Is64Bits = true)]
	public enum WKUserScriptInjectionTime : long
	{
		WKUserScriptInjectionTimeAtDocumentStart = 0,
		WKUserScriptInjectionTimeAtDocumentEnd = 1,
	}
}

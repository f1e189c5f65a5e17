/*
 * Wraps a native HTTP cookie object. Only the constructors are bound, so a cookie can be held or
 * handed along, but none of its fields are read here.
 */
using System;
using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSHTTPCookie
	/// </summary>
	[ObjectiveCClass("NSHTTPCookie", IsNative = true)]
	public class NSHTTPCookie : NSObject
	{
		public static readonly Class NSHTTPCookieClass = Class.Get(typeof(NSHTTPCookie));

		#region Constructors

		public NSHTTPCookie() : base()
		{
		}

		public NSHTTPCookie(IntPtr value) : base(value)
		{
		}

		protected NSHTTPCookie(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion
	}
}

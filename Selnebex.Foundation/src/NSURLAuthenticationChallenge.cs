/*
 * Binds NSURLAuthenticationChallenge with constructors only, so any message to it goes through the
 * members inherited from NSObject, such as valueForKey: or respondsToSelector:.
 */
using System;
using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSURLAuthenticationChallenge
	/// </summary>
	[ObjectiveCClass("NSURLAuthenticationChallenge", IsNative = true)]
	public class NSURLAuthenticationChallenge : NSObject
	{
		public static readonly Class NSURLAuthenticationChallengeClass = Class.Get(typeof(NSURLAuthenticationChallenge));

		#region Constructors

		public NSURLAuthenticationChallenge() : base()
		{
		}

		/// <summary>
		/// Wraps a challenge object that native code already holds, without sending alloc or init.
		/// </summary>
		public NSURLAuthenticationChallenge(IntPtr value) : base(value)
		{
		}

		protected NSURLAuthenticationChallenge(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion
	}
}

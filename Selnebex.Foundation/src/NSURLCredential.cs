/*
 * Binds NSURLCredential with constructors only; a credential comes from alloc and init, from a
 * named init selector with arguments, or from wrapping a pointer received from native code.
 */
using System;
using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSURLCredential
	/// </summary>
	[ObjectiveCClass("NSURLCredential", IsNative = true)]
	public class NSURLCredential : NSObject
	{
		public static readonly Class NSURLCredentialClass = Class.Get(typeof(NSURLCredential));

		#region Constructors

		public NSURLCredential() : base()
		{
		}

		public NSURLCredential(IntPtr value) : base(value)
		{
		}

		protected NSURLCredential(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion
	}
}

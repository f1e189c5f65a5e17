/*
 * Wraps a native error object. It has no members beyond the three constructor forms, so an error
 * can be held and passed on with a type.
 */
using System;
using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSError
	/// </summary>
	[ObjectiveCClass("NSError", IsNative = true)]
	public class NSError : NSObject
	{
		public static readonly Class NSErrorClass = Class.Get(typeof(NSError));

		#region Constructors

		public NSError() : base()
		{
		}

		public NSError(IntPtr value) : base(value)
		{
		}

		protected NSError(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion
	}
}

/*
 * Wraps a native coder object. It adds no members of its own and only offers the three constructor
 * forms shared by the other bindings, so a coder can be passed around with a type.
 */
using System;
using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSCoder
	/// </summary>
	[ObjectiveCClass("NSCoder", IsNative = true)]
	public class NSCoder : NSObject
	{
		public static readonly Class NSCoderClass = Class.Get(typeof(NSCoder));

		#region Constructors

		public NSCoder() : base()
		{
		}

		public NSCoder(IntPtr value) : base(value)
		{
		}

		protected NSCoder(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion
	}
}

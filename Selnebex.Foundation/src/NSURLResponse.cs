/*
 * Binds NSURLResponse with constructors only; the IntPtr form wraps a response handed over by
 * native code, and the others allocate through the class this type binds to.
 */
using System;
using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSURLResponse
	/// </summary>
	[ObjectiveCClass("NSURLResponse", IsNative = true)]
	public class NSURLResponse : NSObject
	{
		public static readonly Class NSURLResponseClass = Class.Get(typeof(NSURLResponse));

		#region Constructors

		public NSURLResponse() : base()
		{
		}

		public NSURLResponse(IntPtr value) : base(value)
		{
		}

		protected NSURLResponse(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion
	}
}

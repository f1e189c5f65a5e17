using System;
using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSAutoreleasePool; objects autoreleased on a thread go to its innermost pool.
	/// </summary>
	[ObjectiveCClass("NSAutoreleasePool", IsNative = true)]
	public class NSAutoreleasePool : NSObject
	{
		public static readonly Class NSAutoreleasePoolClass = Class.Get(typeof(NSAutoreleasePool));

		#region Constructors

		public NSAutoreleasePool() : base()
		{
		}

		public NSAutoreleasePool(IntPtr value) : base(value)
		{
		}

		protected NSAutoreleasePool(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion
	}
}

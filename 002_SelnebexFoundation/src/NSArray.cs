using System;
using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSArray
	/// </summary>
	[ObjectiveCClass("NSArray", IsNative = true)]
	public class NSArray : NSObject
	{
		public static readonly Class NSArrayClass = Class.Get(typeof(NSArray));

		#region Constructors

		public NSArray() : base()
		{
		}

		public NSArray(IntPtr value) : base(value)
		{
		}

		protected NSArray(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion
	}
}

using System;
using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSDate
	/// </summary>
	[ObjectiveCClass("NSDate", IsNative = true)]
	public class NSDate : NSObject
	{
		public static readonly Class NSDateClass = Class.Get(typeof(NSDate));

		#region Constructors

		public NSDate() : base()
		{
		}

		public NSDate(IntPtr value) : base(value)
		{
		}

		protected NSDate(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion
	}
}

using System;
using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSData
	/// </summary>
	[ObjectiveCClass("NSData", IsNative = true)]
	public class NSData : NSObject
	{
		public static readonly Class NSDataClass = Class.Get(typeof(NSData));

		#region Constructors

		public NSData() : base()
		{
		}

		public NSData(IntPtr value) : base(value)
		{
		}

		protected NSData(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion
	}
}

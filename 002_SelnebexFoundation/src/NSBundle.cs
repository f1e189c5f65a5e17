using System;
using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSBundle
	/// </summary>
	[ObjectiveCClass("NSBundle", IsNative = true)]
	public class NSBundle : NSObject
	{
		public static readonly Class NSBundleClass = Class.Get(typeof(NSBundle));

		#region Constructors

		public NSBundle() : base()
		{
		}

		public NSBundle(IntPtr value) : base(value)
		{
		}

		protected NSBundle(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion
	}
}

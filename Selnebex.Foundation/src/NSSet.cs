/*
 * Binds NSSet with only the three usual constructor forms: allocate and init, wrap an existing
 * pointer, or allocate and then run a named init selector with its arguments.
 */
using System;
using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSSet
	/// </summary>
	[ObjectiveCClass("NSSet", IsNative = true)]
	public class NSSet : NSObject
	{
		public static readonly Class NSSetClass = Class.Get(typeof(NSSet));

		#region Constructors

		public NSSet() : base()
		{
		}

		public NSSet(IntPtr value) : base(value)
		{
		}

		protected NSSet(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion
	}
}

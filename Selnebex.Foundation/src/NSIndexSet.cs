/*
 * Wraps a native set of unsigned indexes. The single factory method messages the class object to
 * build a set that holds one index.
 */
using System;
using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSIndexSet, a set of unsigned indexes.
	/// </summary>
	[ObjectiveCClass("NSIndexSet", IsNative = true)]
	public class NSIndexSet : NSObject
	{
		public static readonly Class NSIndexSetClass = Class.Get(typeof(NSIndexSet));

		#region Constructors

		public NSIndexSet() : base()
		{
		}

		public NSIndexSet(IntPtr value) : base(value)
		{
		}

		protected NSIndexSet(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion

		#region Class methods

		/// <summary>
		/// A value of 3 gives the set {3}; the set comes from a class factory message, not from a
		/// wrapper constructor.
		/// </summary>
		public static NSIndexSet IndexSetWithIndex(NSUInteger value)
		{
			return NSIndexSetClass.SendMessage<NSIndexSet>("indexSetWithIndex:", value);
		}

		#endregion
	}
}

/*
 * Wraps a native immutable array. Items can be read by index, counted, or streamed in order as
 * typed wrappers, and a one-item array can be built from the class object. Every access is a
 * separate native message, so nothing is cached on the managed side.
 */
using System;
using System.Collections.Generic;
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

		#region Class methods

		/// <summary>
		/// Builds a new one-item array by messaging the class object, not through a wrapper
		/// constructor.
		/// </summary>
		public static NSArray ArrayWithObject(Id anObject)
		{
			return NSArrayClass.SendMessage<NSArray>("arrayWithObject:", anObject);
		}

		#endregion

		#region Instance properties

		public NSUInteger Count
		{
			get
			{
				return this.SendMessage<NSUInteger>("count");
			}
		}

		public Id this[NSUInteger index]
		{
			get
			{
				return this.SendMessage<Id>("objectAtIndex:", index);
			}
		}

		#endregion

		#region Instance methods

		/// <summary>
		/// The objects of the array in order, as wrappers of the given type.
		/// </summary>
		public IEnumerable<T> GetEnumerator<T>() where T : Id
		{
			// Count is read once, when enumeration starts, and turned into a ulong so the loop
			// compares plain numbers.
			var count = (ulong)this.Count;
			for (ulong i = 0; i < count; i++)
			{
				// Each item costs its own objectAtIndex: message and is read as T; an empty array
				// yields nothing.
				yield return this.SendMessage<T>("objectAtIndex:", new NSUInteger(i));
			}
		}

		#endregion
	}
}

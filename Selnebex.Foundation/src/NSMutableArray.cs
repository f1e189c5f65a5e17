/*
 * Extends the array wrapper with creation at a given capacity and with appending at the end; both
 * are messages to the native object. Reading still goes through the NSArray members.
 */
using System;
using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSMutableArray
	/// </summary>
	[ObjectiveCClass("NSMutableArray", IsNative = true)]
	public class NSMutableArray : NSArray
	{
		public static readonly Class NSMutableArrayClass = Class.Get(typeof(NSMutableArray));

		#region Constructors

		public NSMutableArray() : base()
		{
		}

		public NSMutableArray(IntPtr value) : base(value)
		{
		}

		protected NSMutableArray(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		/// <summary>
		/// The capacity only sizes the starting storage; the new array's Count is 0.
		/// </summary>
		public NSMutableArray(NSUInteger numItems) : base("initWithCapacity:", numItems)
		{
		}

		#endregion

		#region Instance methods

		/// <summary>
		/// Each call appends at the end, so Count grows by one.
		/// </summary>
		public void AddObject(Id anObject)
		{
			this.SendMessage("addObject:", anObject);
		}

		#endregion
	}
}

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

		/// <summary>
		/// The date the given number of seconds after the other date.
		/// </summary>
		public NSDate(double seconds, NSDate date) : base("initWithTimeInterval:sinceDate:", seconds, date)
		{
		}

		#endregion

		#region Instance properties

		public double TimeIntervalSinceReferenceDate
		{
			get
			{
				return this.SendMessage<double>("timeIntervalSinceReferenceDate");
			}
		}

		#endregion
	}
}

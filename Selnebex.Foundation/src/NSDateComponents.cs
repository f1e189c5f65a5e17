/*
 * Wraps a native date-components object. Its year, month, day, hour, minute and second can be set
 * before NSCalendar.DateFromComponents builds a date from them. They can also be read after
 * NSCalendar.ComponentsFromDate splits a date into them. Each getter and each setter is a single
 * message.
 */
using System;
using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSDateComponents
	/// </summary>
	[ObjectiveCClass("NSDateComponents", IsNative = true)]
	public class NSDateComponents : NSObject
	{
		public static readonly Class NSDateComponentsClass = Class.Get(typeof(NSDateComponents));

		#region Constructors

		public NSDateComponents() : base()
		{
		}

		public NSDateComponents(IntPtr value) : base(value)
		{
		}

		protected NSDateComponents(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion

		#region Instance properties

		/// <summary>
		/// Values travel as NSInteger, so int literals convert implicitly. They reach the native
		/// object unchanged, with no range check on this side.
		/// </summary>
		public NSInteger Year
		{
			get
			{
				return this.SendMessage<NSInteger>("year");
			}
			// The setter uses the SendMessage form that reads no result back, so nothing returns
			// to check.
			set
			{
				this.SendMessage("setYear:", value);
			}
		}

		public NSInteger Month
		{
			get
			{
				return this.SendMessage<NSInteger>("month");
			}
			set
			{
				this.SendMessage("setMonth:", value);
			}
		}

		public NSInteger Day
		{
			get
			{
				return this.SendMessage<NSInteger>("day");
			}
			set
			{
				this.SendMessage("setDay:", value);
			}
		}

		public NSInteger Hour
		{
			get
			{
				return this.SendMessage<NSInteger>("hour");
			}
			set
			{
				this.SendMessage("setHour:", value);
			}
		}

		public NSInteger Minute
		{
			get
			{
				return this.SendMessage<NSInteger>("minute");
			}
			set
			{
				this.SendMessage("setMinute:", value);
			}
		}

		public NSInteger Second
		{
			get
			{
				return this.SendMessage<NSInteger>("second");
			}
			set
			{
				this.SendMessage("setSecond:", value);
			}
		}

		#endregion
	}
}

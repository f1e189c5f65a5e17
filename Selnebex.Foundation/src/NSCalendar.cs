using System;
using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSCalendar
	/// </summary>
	[ObjectiveCClass("NSCalendar", IsNative = true)]
	public class NSCalendar : NSObject
	{
		public static readonly Class NSCalendarClass = Class.Get(typeof(NSCalendar));

		#region Constructors

		public NSCalendar() : base()
		{
		}

		public NSCalendar(IntPtr value) : base(value)
		{
		}

		protected NSCalendar(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		/// <summary>
		/// The calendar of the given identifier, such as NSLocale.NSGregorianCalendar.
		/// </summary>
		public NSCalendar(NSString calendarIdentifier) : base("initWithCalendarIdentifier:", calendarIdentifier)
		{
		}

		#endregion

		#region Instance methods

		/// <summary>
		/// The date of the components, in the calendar's time zone.
		/// </summary>
		public NSDate DateFromComponents(NSDateComponents comps)
		{
			return this.SendMessage<NSDate>("dateFromComponents:", comps);
		}

		/// <summary>
		/// The components of the date that the unit flags (NSCalendarUnit) name, in the calendar's time zone.
		/// </summary>
		public NSDateComponents ComponentsFromDate(NSUInteger unitFlags, NSDate date)
		{
			return this.SendMessage<NSDateComponents>("components:fromDate:", unitFlags, date);
		}

		#endregion
	}
}

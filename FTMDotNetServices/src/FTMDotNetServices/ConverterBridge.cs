using System;
using Selnebex;
using Selnebex.Foundation;
using System.Globalization;

namespace FTMDotNetServices
{
	[ObjectiveCClass]
	public class ConverterBridge : NSObject
	{
		public ConverterBridge ()
		{
		}
		public ConverterBridge (IntPtr nativePointer) : base(nativePointer)
		{
		}

		[ObjectiveCMessage("numberFromCalendarDate:")]
		public NSString numberFromCalendarDate (NSDate dateValue)
		{
			string resultString = string.Empty;
			
			if (dateValue != null) {
				// Only the fractional part of this interval is used, to recover milliseconds that
				// the calendar components below do not carry.
				double interval = dateValue.TimeIntervalSinceReferenceDate;//GMTOnly : no worries
				NSCalendar calendar = new NSCalendar (NSLocale.NSGregorianCalendar);
				NSDateComponents comps = calendar.ComponentsFromDate ((NSUInteger)(uint)(NSCalendarUnit.NSYearCalendarUnit | NSCalendarUnit.NSMonthCalendarUnit | NSCalendarUnit.NSDayCalendarUnit | NSCalendarUnit.NSHourCalendarUnit | NSCalendarUnit.NSMinuteCalendarUnit | NSCalendarUnit.NSSecondCalendarUnit), dateValue);
				// Abs keeps the value non-negative; Floor already leaves a fraction in [0,1), e.g.
				// 12.345 gives 345.
				int milliSec = (int)Math.Abs ((interval - Math.Floor (interval)) * 1000);
				// Throws if the components fall outside DateTime's range, such as years before 1;
				// nothing here catches it.
				DateTime dateTime = new DateTime ((int)comps.Year, (int)comps.Month, (int)comps.Day, (int)comps.Hour, (int)comps.Minute, (int)comps.Second, milliSec);
				// The binary form also encodes DateTimeKind; this DateTime is Unspecified, so it
				// holds ticks only.
				resultString = string.Format ("{0}", dateTime.ToBinary ());
				calendar.Release ();
			}
			// A null date yields an empty string rather than null.
			return (NSString)resultString;
		}

		[ObjectiveCMessage("calendarDateFromNumber:")]
		public NSDate calendarDateFromInteger (NSString numberAsString)
		{
			NSDate returnDate = null;
			try {
				string dateString = (string)numberAsString;
				// Invariant culture keeps parsing independent of the user's locale settings.
				long thisLong = Convert.ToInt64 (dateString, CultureInfo.InvariantCulture);
				DateTime dateTime = DateTime.FromBinary (thisLong);

				NSDateComponents components = new NSDateComponents ();
				components.Year = dateTime.Year;
				components.Month = dateTime.Month;
				components.Day = dateTime.Day;
				components.Hour = dateTime.Hour;
				components.Minute = dateTime.Minute;
				components.Second = dateTime.Second;

				//Special Fix to resolve Millisecond issue :
				// BinaryDateTime contains millisecond info which are not copied in Mono code
				int milliSeconds = dateTime.Millisecond;// Preseving millisecond

				// Components alone drop sub-second precision, so milliseconds are added back as an
				// interval offset from the built date.
				NSCalendar gregorian = new NSCalendar (NSLocale.NSGregorianCalendar);
				returnDate = new NSDate ((double)milliSeconds / 1000, gregorian.DateFromComponents (components));
				returnDate.Autorelease ();
				components.Release ();
				gregorian.Release ();
			} catch {
				//If there is error due to parsing of the number string it means that the number string 
				// does not contain proper value. It does not break the import process so we ignore this error
			}
			return returnDate;
		}
	}
}

using System;
using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSLocale
	/// </summary>
	[ObjectiveCClass("NSLocale", IsNative = true)]
	public class NSLocale : NSObject
	{
		public static readonly Class NSLocaleClass = Class.Get(typeof(NSLocale));

		#region Constructors

		public NSLocale() : base()
		{
		}

		public NSLocale(IntPtr value) : base(value)
		{
		}

		protected NSLocale(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion

		#region Constants

		/// <summary>
		/// Identifier of the Gregorian calendar.
		/// </summary>
		public static NSString NSGregorianCalendar
		{
			get
			{
				return ObjectiveCRuntime.GetExtern<NSString>("Foundation", "NSGregorianCalendar");
			}
		}

		#endregion
	}
}

/*
 * Wraps Objective-C NSNumber objects: the class handle, resolved once when the type is first used,
 * receives the factory message, and each property sends one message to the wrapped instance and
 * returns the native result as a managed value.
 */
using System;
using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSNumber
	/// </summary>
	[ObjectiveCClass("NSNumber", IsNative = true)]
	public class NSNumber : NSObject
	{
		public static readonly Class NSNumberClass = Class.Get(typeof(NSNumber));

		#region Constructors

		public NSNumber() : base()
		{
		}

		public NSNumber(IntPtr value) : base(value)
		{
		}

		protected NSNumber(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion

		#region Class methods

		public static NSNumber NumberWithInt(int value)
		{
			// The class itself boxes the int, so nothing is allocated or initialized here through
			// the NSObject constructors.
			return NSNumberClass.SendMessage<NSNumber>("numberWithInt:", value);
		}

		#endregion

		#region Instance properties

		public bool BoolValue
		{
			get
			{
				return this.SendMessage<bool>("boolValue");
			}
		}

		public float FloatValue
		{
			get
			{
				// Converts the stored number to float on the native side, so an int of 7 reads
				// back as 7.0.
				return this.SendMessage<float>("floatValue");
			}
		}

		#endregion
	}
}

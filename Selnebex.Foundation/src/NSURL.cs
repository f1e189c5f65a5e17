/*
 * Builds and reads NSURL objects. A URL comes either from parsing a string through initWithString:
 * in the allocate-then-init constructor or from the class's fileURLWithPath: factory, and
 * AbsoluteString reads back its string form.
 */
using System;
using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSURL
	/// </summary>
	[ObjectiveCClass("NSURL", IsNative = true)]
	public class NSURL : NSObject
	{
		public static readonly Class NSURLClass = Class.Get(typeof(NSURL));

		#region Constructors

		public NSURL() : base()
		{
		}

		public NSURL(IntPtr value) : base(value)
		{
		}

		protected NSURL(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		/// <summary>
		/// Sends alloc, then initWithString: with the string. A managed string passed here first
		/// becomes an autoreleased NSString through its implicit conversion.
		/// </summary>
		public NSURL(NSString URLString) : base("initWithString:", URLString)
		{
		}

		#endregion

		#region Class methods

		public static NSURL FileURLWithPath(NSString path)
		{
			return NSURLClass.SendMessage<NSURL>("fileURLWithPath:", path);
		}

		#endregion

		#region Instance properties

		public NSString AbsoluteString
		{
			get
			{
				return this.SendMessage<NSString>("absoluteString");
			}
		}

		#endregion
	}
}

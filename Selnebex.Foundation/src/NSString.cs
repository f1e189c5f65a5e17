using System;
using System.Runtime.InteropServices;

using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSString; managed strings convert both ways.
	/// </summary>
	[ObjectiveCClass("NSString", IsNative = true)]
	public class NSString : NSObject
	{
		public static readonly Class NSStringClass = Class.Get(typeof(NSString));

		#region Constructors

		public NSString() : base()
		{
		}

		public NSString(IntPtr value) : base(value)
		{
		}

		/// <summary>
		/// A native copy of the managed string, from its UTF-8 bytes.
		/// </summary>
		public NSString(string value) : base("initWithUTF8String:", value)
		{
		}

		protected NSString(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion

		#region Class methods

		public static Id StringWithUTF8String(string value)
		{
			return NSStringClass.SendMessage<Id>("stringWithUTF8String:", value);
		}

		#endregion

		#region Instance properties

		public NSUInteger Length
		{
			get
			{
				return this.SendMessage<NSUInteger>("length");
			}
		}

		public int IntValue
		{
			get
			{
				return this.SendMessage<int>("intValue");
			}
		}

		public IntPtr UTF8String
		{
			get
			{
				return this.SendMessage<IntPtr>("UTF8String");
			}
		}

		#endregion

		#region Instance methods

		/// <summary>
		/// The string as a C string in the encoding, kept as long as the current autorelease pool.
		/// </summary>
		public IntPtr CStringUsingEncoding(NSStringEncoding encoding)
		{
			return this.SendMessage<IntPtr>("cStringUsingEncoding:", encoding);
		}

		public NSComparisonResult Compare(NSString aString)
		{
			return this.SendMessage<NSComparisonResult>("compare:", aString);
		}

		public NSRange RangeOfString(NSString aString)
		{
			return this.SendMessage<NSRange>("rangeOfString:", aString);
		}

		public NSString SubstringToIndex(NSUInteger anIndex)
		{
			return this.SendMessage<NSString>("substringToIndex:", anIndex);
		}

		#endregion

		#region Conversions

		public static implicit operator NSString(string value)
		{
			return value == null ? null : new NSString(value).Autorelease<NSString>();
		}

		public static implicit operator string(NSString value)
		{
			return value == null ? null : Marshal.PtrToStringUTF8(value.UTF8String);
		}

		public override string ToString()
		{
			return this;
		}

		#endregion
	}
}

/*
 * Wraps a native descriptor so a script result can be read as a four-character type code, a
 * string, or a list of nested descriptors. Each member is one SendMessage call. A list is walked
 * by reading NumberOfItems and then calling DescriptorAtIndex for each position.
 */
using System;
using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSAppleEventDescriptor, the result of an AppleScript: a typed value, a list or a record.
	/// </summary>
	[ObjectiveCClass("NSAppleEventDescriptor", IsNative = true)]
	public class NSAppleEventDescriptor : NSObject
	{
		public static readonly Class NSAppleEventDescriptorClass = Class.Get(typeof(NSAppleEventDescriptor));

		#region Constructors

		public NSAppleEventDescriptor() : base()
		{
		}

		public NSAppleEventDescriptor(IntPtr value) : base(value)
		{
		}

		protected NSAppleEventDescriptor(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion

		#region Instance properties

		/// <summary>
		/// Unsigned four-character code; UTType.UTCreateStringForOSType turns it into readable
		/// text.
		/// </summary>
		public uint DescriptorType
		{
			get
			{
				return this.SendMessage<uint>("descriptorType");
			}
		}

		public NSString StringValue
		{
			get
			{
				return this.SendMessage<NSString>("stringValue");
			}
		}

		public NSInteger NumberOfItems
		{
			get
			{
				return this.SendMessage<NSInteger>("numberOfItems");
			}
		}

		#endregion

		#region Instance methods

		/// <summary>
		/// Indexes of descriptor lists start at 1, so the last item sits at NumberOfItems.
		/// </summary>
		public NSAppleEventDescriptor DescriptorAtIndex(NSInteger index)
		{
			return this.SendMessage<NSAppleEventDescriptor>("descriptorAtIndex:", index);
		}

		#endregion
	}
}

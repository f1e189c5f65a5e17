using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines the NSInteger type: an int on 32 bits, a long on 64 bits.
	/// </summary>
	[ObjectiveCUnderlyingType(typeof(int), Is64Bits = false)]
	[ObjectiveCUnderlyingType(typeof(long), Is64Bits = true)]
	public struct NSInteger
	{
		public long Value;

		public NSInteger(long value)
		{
			Value = value;
		}

		public static implicit operator NSInteger(int value) => new NSInteger(value);

		public static implicit operator NSInteger(long value) => new NSInteger(value);

		public static implicit operator NSInteger(NSUInteger value) => new NSInteger((long)value.Value);

		public static implicit operator int(NSInteger value) => (int)value.Value;

		public static implicit operator long(NSInteger value) => value.Value;

		public override string ToString() => Value.ToString();
	}

	/// <summary>
	/// Defines the NSUInteger type: an unsigned int on 32 bits, an unsigned long on 64 bits.
	/// </summary>
	[ObjectiveCUnderlyingType(typeof(uint), Is64Bits = false)]
	[ObjectiveCUnderlyingType(typeof(ulong), Is64Bits = true)]
	public struct NSUInteger
	{
		public ulong Value;

		public NSUInteger(ulong value)
		{
			Value = value;
		}

		public static implicit operator NSUInteger(int value) => new NSUInteger((ulong)value);

		public static implicit operator NSUInteger(uint value) => new NSUInteger(value);

		public static implicit operator NSUInteger(ulong value) => new NSUInteger(value);

		public static implicit operator ulong(NSUInteger value) => value.Value;

		public override string ToString() => Value.ToString();
	}
}

/*
 * Gives the native word-sized signed and unsigned integers managed value types that always hold 64
 * bits. Attributes name int and long, or uint and ulong, as the native types on 32-bit and 64-bit
 * targets. Implicit conversions let plain numbers go straight into message calls. The arithmetic
 * and comparison operators work on the stored Value field and return new structs.
 */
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
		/// <summary>
		/// Held as a long whatever the target's word size.
		/// </summary>
		public long Value;

		public NSInteger(long value)
		{
			Value = value;
		}

		public static implicit operator NSInteger(int value) => new NSInteger(value);

		public static implicit operator NSInteger(long value) => new NSInteger(value);

		/// <summary>
		/// Reinterprets the unsigned bits in the default unchecked context, so ulong.MaxValue
		/// becomes -1.
		/// </summary>
		public static implicit operator NSInteger(NSUInteger value) => new NSInteger((long)value.Value);

		/// <summary>
		/// Implicit but narrowing: only the low 32 bits are kept, so 4294967297 becomes 1.
		/// </summary>
		public static implicit operator int(NSInteger value) => (int)value.Value;

		public static implicit operator long(NSInteger value) => value.Value;

		public static NSInteger operator -(NSInteger left, NSInteger right) => new NSInteger(left.Value - right.Value);

		/// <summary>
		/// Truncates toward zero (-7 / 2 is -3); a zero right operand throws DivideByZeroException.
		/// </summary>
		public static NSInteger operator /(NSInteger left, NSInteger right) => new NSInteger(left.Value / right.Value);

		/// <summary>
		/// The remainder takes the sign of the left operand: -7 % 2 is -1.
		/// </summary>
		public static NSInteger operator %(NSInteger left, NSInteger right) => new NSInteger(left.Value % right.Value);

		/// <summary>
		/// Serves both prefix and postfix ++; C# assigns the returned struct back to the variable.
		/// </summary>
		public static NSInteger operator ++(NSInteger value) => new NSInteger(value.Value + 1);

		public static bool operator ==(NSInteger left, NSInteger right) => left.Value == right.Value;

		public static bool operator !=(NSInteger left, NSInteger right) => left.Value != right.Value;

		public static bool operator <(NSInteger left, NSInteger right) => left.Value < right.Value;

		public static bool operator >(NSInteger left, NSInteger right) => left.Value > right.Value;

		public static bool operator <=(NSInteger left, NSInteger right) => left.Value <= right.Value;

		public static bool operator >=(NSInteger left, NSInteger right) => left.Value >= right.Value;

		/// <summary>
		/// Only a boxed NSInteger can be equal; a boxed int or long with the same number is not.
		/// </summary>
		public override bool Equals(object obj) => obj is NSInteger other && other.Value == Value;

		public override int GetHashCode() => Value.GetHashCode();

		public override string ToString() => Value.ToString();
	}

	/// <summary>
	/// Defines the NSUInteger type: an unsigned int on 32 bits, an unsigned long on 64 bits.
	/// </summary>
	[ObjectiveCUnderlyingType(typeof(uint), Is64Bits = false)]
	[ObjectiveCUnderlyingType(typeof(ulong), Is64Bits = true)]
	public struct NSUInteger
	{
		/// <summary>
		/// Held as a ulong whatever the target's word size.
		/// </summary>
		public ulong Value;

		public NSUInteger(ulong value)
		{
			Value = value;
		}

		/// <summary>
		/// A negative int wraps to a large unsigned value: -1 becomes 18446744073709551615.
		/// </summary>
		public static implicit operator NSUInteger(int value) => new NSUInteger((ulong)value);

		public static implicit operator NSUInteger(uint value) => new NSUInteger(value);

		public static implicit operator NSUInteger(ulong value) => new NSUInteger(value);

		/// <summary>
		/// The only outgoing conversion; NSArray's enumerator reads Count through it.
		/// </summary>
		public static implicit operator ulong(NSUInteger value) => value.Value;

		/// <summary>
		/// In an unchecked context an overflowing product keeps only its low 64 bits.
		/// </summary>
		public static NSUInteger operator *(NSUInteger left, NSUInteger right) => new NSUInteger(left.Value * right.Value);

		/// <summary>
		/// Subtracting a larger value wraps rather than going negative: 2 - 3 gives ulong.MaxValue.
		/// </summary>
		public static NSUInteger operator -(NSUInteger left, NSUInteger right) => new NSUInteger(left.Value - right.Value);

		public static NSUInteger operator ++(NSUInteger value) => new NSUInteger(value.Value + 1);

		public static bool operator ==(NSUInteger left, NSUInteger right) => left.Value == right.Value;

		public static bool operator !=(NSUInteger left, NSUInteger right) => left.Value != right.Value;

		public static bool operator <(NSUInteger left, NSUInteger right) => left.Value < right.Value;

		public static bool operator >(NSUInteger left, NSUInteger right) => left.Value > right.Value;

		public static bool operator <=(NSUInteger left, NSUInteger right) => left.Value <= right.Value;

		public static bool operator >=(NSUInteger left, NSUInteger right) => left.Value >= right.Value;

		public override bool Equals(object obj) => obj is NSUInteger other && other.Value == Value;

		public override int GetHashCode() => Value.GetHashCode();

		public override string ToString() => Value.ToString();
	}
}

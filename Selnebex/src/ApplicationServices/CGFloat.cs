/*
 * Stores a CGFloat as a double whatever the target, converts to and from int, float and double,
 * and does all arithmetic on the double. The attributes pick float on 32-bit targets and double on
 * 64-bit ones for the native side.
 */
namespace Selnebex.ApplicationServices
{
	/// <summary>
	/// Defines the CGFloat type: a float on 32 bits, a double on 64 bits.
	/// </summary>
	[ObjectiveCUnderlyingType(typeof(float), Is64Bits = false)]
	[ObjectiveCUnderlyingType(typeof(double), Is64Bits = true)]
	public struct CGFloat
	{
		public double Value;

		public CGFloat(double value)
		{
			Value = value;
		}

		public static implicit operator CGFloat(int value) => new CGFloat(value);

		public static implicit operator CGFloat(float value) => new CGFloat(value);

		public static implicit operator CGFloat(double value) => new CGFloat(value);

		/// <summary>
		/// Narrowing to float can lose precision: 0.1 stored as a double reads back as the nearest
		/// float.
		/// </summary>
		public static implicit operator float(CGFloat value) => (float)value.Value;

		public static implicit operator double(CGFloat value) => value.Value;

		public static CGFloat operator +(CGFloat left, CGFloat right) => new CGFloat(left.Value + right.Value);

		public static CGFloat operator -(CGFloat left, CGFloat right) => new CGFloat(left.Value - right.Value);

		public static CGFloat operator /(CGFloat left, CGFloat right) => new CGFloat(left.Value / right.Value);

		public override string ToString() => Value.ToString();
	}
}

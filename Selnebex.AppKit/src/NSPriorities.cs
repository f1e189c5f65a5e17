/*
 * Two float wrappers for AppKit priorities, one for layout and one for touch bar items. Both are
 * float on 32-bit and 64-bit builds and convert implicitly to and from float, so NSLayoutPriority
 * p = 750f; float f = p; leaves f at 750 with no cast.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using Selnebex;

    #endregion

    /// <summary>
    /// Defines the NSLayoutPriority type: a float.
    /// </summary>
    [ObjectiveCUnderlyingType(typeof(float), Is64Bits = false)]
    [ObjectiveCUnderlyingType(typeof(float), Is64Bits = true)]
    public struct NSLayoutPriority
    {
        /// <summary>
        /// Public and writable; as a struct, changing a copy leaves the original alone.
        /// </summary>
        public float Value;

        public NSLayoutPriority(float value)
        {
            Value = value;
        }

        public static implicit operator NSLayoutPriority(float value) => new NSLayoutPriority(value);

        public static implicit operator float(NSLayoutPriority value) => value.Value;
    }

    /// <summary>
    /// Defines the NSTouchBarItemPriority type: a float.
    /// </summary>
    [ObjectiveCUnderlyingType(typeof(float), Is64Bits = false)]
    [ObjectiveCUnderlyingType(typeof(float), Is64Bits = true)]
    public struct NSTouchBarItemPriority
    {
        public float Value;

        public NSTouchBarItemPriority(float value)
        {
            Value = value;
        }

        public static implicit operator NSTouchBarItemPriority(float value) => new NSTouchBarItemPriority(value);

        public static implicit operator float(NSTouchBarItemPriority value) => value.Value;
    }
}

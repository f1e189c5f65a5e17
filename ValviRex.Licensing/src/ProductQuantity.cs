using System.Runtime.InteropServices;

namespace ValviRex.Licensing;

/// <summary>
/// Represents a licensed product and optionally the number of units (quantity) the license grants.
/// </summary>
/// <param name="licenseType">The type of license.</param>
/// <param name="product">The licensed product.</param>
/// <param name="quantity">
/// The number of units granted. Use <c>0</c> when the license has no quantity.
/// </param>
[StructLayout(LayoutKind.Auto)]
public readonly struct ProductQuantity(LicenseType licenseType, LicensedProduct product, uint quantity = 0)
{
    public LicensedProduct Product { get; } = product;

    public LicenseType LicenseType { get; } = licenseType;

    /// <summary>
    /// Gets the quantity of the product, or <c>0</c> when the license has no quantity.
    /// </summary>
    public uint Quantity { get; } = quantity;

    public override string ToString()
    {
        // Quantity is unsigned, so this only matches zero, which means the license carries no
        // count and the summary omits it.
        if (Quantity <= 0)
        {
            return $"{Product} ({LicenseType})";
        }

        // N0 adds current-culture group separators without decimals, so 1500 renders as "x1,500"
        // under en-US.
        return $"{Product} x{Quantity:N0} ({LicenseType})";
    }
}

namespace ValviRex.Licensing;

/// <summary>
/// Stored as a byte in keys; members must keep their numbers, and zero is not a defined value.
/// </summary>
public enum LicenseTermination : byte {
    /// <summary>
    /// Perpetual license may be used forever, but no software updates or support covered at purchase
    /// </summary>
    Perpetual = 1,

    /// <summary>
    /// Software license subject to an ongoing renewal interval
    /// </summary>
    Subscription = 2,

    /// <summary>
    /// Evaluation version valid for a limited time period
    /// </summary>
    Trial = 3,
}

namespace ValviRex.Licensing;

/// <summary>
/// Stored as a byte in keys, so existing numbers must not change; zero fails the definedness check.
/// </summary>
public enum LicenseType : byte {
    /// <summary>
    /// Non-profit/hobbyist license for personal use
    /// </summary>
    Personal = 1,

    /// <summary>
    /// Single-user professional/commercial license
    /// </summary>
    Individual = 2,

    /// <summary>
    /// Single-site professional/commercial license
    /// </summary>
    Site = 3,

    /// <summary>
    /// Multi-site corporate/commercial license that may be used globally
    /// </summary>
    Global = 4,

    Enterprise = 5,
}

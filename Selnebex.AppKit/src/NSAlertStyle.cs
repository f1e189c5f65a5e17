namespace Selnebex.AppKit
{
    #region Using directives

    using Selnebex;

    #endregion

    /// <summary>
    /// The look of an alert; the short names and the older NS…AlertStyle names are the same styles.
    /// </summary>
    [ObjectiveCUnderlyingType(typeof(uint), Is64Bits = false)]
    [ObjectiveCUnderlyingType(typeof(ulong), Is64Bits = true)]
    public enum NSAlertStyle : ulong
    {
        Warning = 0,
        Informational = 1,
        NSWarningAlertStyle = 0,
        NSInformationalAlertStyle = 1,
        NSCriticalAlertStyle = 2,
    }
}

namespace Selnebex.CoreFoundation
{
    /// <summary>
    /// The CF URL path style enumeration.
    /// </summary>
    public enum CFURLPathStyle
    {
        /// <summary>
        /// The order gives values 0, 1 and 2, matching the CoreFoundation enum.
        /// </summary>
        kCFURLPOSIXPathStyle,
        kCFURLHFSPathStyle,
        kCFURLWindowsPathStyle
    }
}

// ReSharper disable InconsistentNaming

namespace Selnebex.CoreFoundation
{
    /// <summary>
    /// Built-in encodings.
    /// </summary>
    public enum CFStringBuiltInEncodings
    {
        /// <summary>
        /// The values come from CoreFoundation and must not be changed; UTF16 and Unicode share
        /// 0x0100.
        /// </summary>
        kCFStringEncodingMacRoman = 0,
        kCFStringEncodingWindowsLatin1 = 0x0500, /* Windows Codepage 1252  */
        kCFStringEncodingISOLatin1 = 0x0201, /* ISO 8859-1             */
        kCFStringEncodingNextStepLatin = 0x0B01, /* NextStep encoding   */
        kCFStringEncodingASCII = 0x0600, /*kTextEncodingUS_ASCII */
        kCFStringEncodingUnicode = 0x100, /*kTextEncodingUnicodeDefault */
        kCFStringEncodingUTF8 = 0x8000100, /*kTextEncodingUnicodeDefault  + kUnicodeUTF8Format */
        kCFStringEncodingNonLossyASCII = 0x0BFF, /* 7bit Unicode variants used by Cocoa & Java */
        kCFStringEncodingUTF16 = 0x0100,
        /* kTextEncodingUnicodeDefault + kUnicodeUTF16Format (alias of kCFStringEncodingUnicode) */
        kCFStringEncodingUTF16BE = 0x10000100, /* kTextEncodingUnicodeDefault + kUnicodeUTF16BEFormat */
        kCFStringEncodingUTF16LE = 0x14000100, /* kTextEncodingUnicodeDefault + kUnicodeUTF16LEFormat */
        kCFStringEncodingUTF32 = 0x0c000100, /* kTextEncodingUnicodeDefault + kUnicodeUTF32Format */
        kCFStringEncodingUTF32BE = 0x18000100, /* kTextEncodingUnicodeDefault + kUnicodeUTF32BEFormat */
        kCFStringEncodingUTF32LE = 0x1c000100,
        /* kTextEncodingUnicodeDefault + kUnicodeUTF32LEFormat - not supported yet */
    }
}

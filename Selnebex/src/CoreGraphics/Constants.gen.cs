/*
 * Holds the CoreGraphics library path and the raw NX modifier masks and event type numbers that
 * CGEventFlags is built from.
 */
namespace Selnebex.CoreGraphics;

public static class Constants
{
    /// <summary>
    /// Path to the CoreGraphics binary, which sits inside the ApplicationServices umbrella
    /// framework.
    /// </summary>
    internal const string LIBRARY_COREGRAPHICS = @"/System/Library/Frameworks/ApplicationServices.framework/Frameworks/CoreGraphics.framework/CoreGraphics";

    /// <summary>
    /// Modifier masks are single bits from bit 16 upward, so they combine with OR. For example,
    /// Shift plus Command is 0x00020000 | 0x00100000 = 0x00120000, and a flags value holds Shift
    /// when (flags &amp; NX_SHIFTMASK) != 0.
    /// </summary>
    public const int NX_ALPHASHIFTMASK = 0x00010000;
    public const int NX_SHIFTMASK = 0x00020000;
    public const int NX_CONTROLMASK = 0x00040000;
    public const int NX_ALTERNATEMASK = 0x00080000;
    public const int NX_COMMANDMASK = 0x00100000;
    public const int NX_NUMERICPADMASK = 0x00200000;
    public const int NX_HELPMASK = 0x00400000;
    public const int NX_SECONDARYFNMASK = 0x00800000;
    public const int NX_ALPHASHIFT_STATELESS_MASK = 0x01000000;
    /// <summary>
    /// Device masks sit in the low bits and tell left keys from right keys, such as left versus
    /// right Shift. None of them overlaps the modifier bits above.
    /// </summary>
    public const int NX_DEVICELCTLKEYMASK = 0x00000001;
    public const int NX_DEVICELSHIFTKEYMASK = 0x00000002;
    public const int NX_DEVICERSHIFTKEYMASK = 0x00000004;
    public const int NX_DEVICELCMDKEYMASK = 0x00000008;
    public const int NX_DEVICERCMDKEYMASK = 0x00000010;
    public const int NX_DEVICELALTKEYMASK = 0x00000020;
    public const int NX_DEVICERALTKEYMASK = 0x00000040;
    public const int NX_DEVICE_ALPHASHIFT_STATELESS_MASK = 0x00000080;
    public const int NX_DEVICERCTLKEYMASK = 0x00002000;
    public const int NX_STYLUSPROXIMITYMASK = 0x00000080;
    public const int NX_NONCOALSESCEDMASK = 0x00000100;

    /// <summary>
    /// Event type codes are plain numbers compared for equality, not masks. They are listed out of
    /// numeric order, and 16 to 21 have no entry here.
    /// </summary>
    public const int NX_NULLEVENT = 0;
    public const int NX_LMOUSEDOWN = 1;
    public const int NX_LMOUSEUP = 2;
    public const int NX_RMOUSEDOWN = 3;
    public const int NX_RMOUSEUP = 4;
    public const int NX_MOUSEMOVED = 5;
    public const int NX_LMOUSEDRAGGED = 6;
    public const int NX_RMOUSEDRAGGED = 7;
    public const int NX_MOUSEENTERED = 8;
    public const int NX_MOUSEEXITED = 9;
    public const int NX_OMOUSEDOWN = 25;
    public const int NX_OMOUSEUP = 26;
    public const int NX_OMOUSEDRAGGED = 27;
    public const int NX_KEYDOWN = 10;
    public const int NX_KEYUP = 11;
    public const int NX_FLAGSCHANGED = 12;
    public const int NX_KITDEFINED = 13;
    public const int NX_SYSDEFINED = 14;
    public const int NX_APPDEFINED = 15;
    public const int NX_SCROLLWHEELMOVED = 22;
    public const int NX_ZOOM = 28;
    public const int NX_TABLETPOINTER = 23;
    public const int NX_TABLETPROXIMITY = 24;
}

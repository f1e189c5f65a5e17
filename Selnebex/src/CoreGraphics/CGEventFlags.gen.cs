namespace Selnebex.CoreGraphics
{
    /// <summary>
    /// Event modifier flags.
    /// </summary>
    // Grab these from IOKit/IOLLEvent.h - which is not visible to us
    public enum CGEventFlags
    {
        /// <summary>
        /// Each member takes its value from a device-independent mask in Constants, so the two must
        /// stay in step.
        /// </summary>
        kCGEventFlagMaskAlphaShift = Constants.NX_ALPHASHIFTMASK,
        kCGEventFlagMaskShift = Constants.NX_SHIFTMASK,
        kCGEventFlagMaskControl = Constants.NX_CONTROLMASK,
        kCGEventFlagMaskAlternate = Constants.NX_ALTERNATEMASK,
        kCGEventFlagMaskCommand = Constants.NX_COMMANDMASK,
        kCGEventFlagMaskHelp = Constants.NX_HELPMASK,
        kCGEventFlagMaskSecondaryFn = Constants.NX_SECONDARYFNMASK,
        kCGEventFlagMaskNumericPad = Constants.NX_NUMERICPADMASK,
        kCGEventFlagMaskNonCoalesced = Constants.NX_NONCOALSESCEDMASK
    }
}

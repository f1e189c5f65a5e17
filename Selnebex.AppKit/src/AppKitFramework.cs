namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using System.Runtime.InteropServices;
    using Selnebex.Foundation;

    #endregion

    /// <summary>
    /// class AppKitFramework. The C functions of AppKit, from its binary (GNUstep GUI on Linux).
    /// </summary>
    public static class AppKitFramework
    {
        private delegate void NSRectFillFunction(NSRect aRect);

        private static readonly Lazy<NSRectFillFunction> NSRectFillPointer = new(() => Marshal.GetDelegateForFunctionPointer<NSRectFillFunction>(
            NativeLibrary.GetExport(NativeLibrary.Load(OperatingSystem.IsMacOS() ? "/System/Library/Frameworks/AppKit.framework/AppKit" : "libgnustep-gui.so.0.29"), "NSRectFill")));

        /// <summary>
        /// Fills the rectangle with the current colour, replacing what was drawn there.
        /// </summary>
        public static void NSRectFill(NSRect aRect)
        {
            NSRectFillPointer.Value(aRect);
        }
    }
}

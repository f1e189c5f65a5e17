/*
 * Adds a toolbar identifier constant and NSWindow extension methods for toolbar and
 * titlebar-separator styles. Each extension first checks RespondsToSelector, so it works on
 * windows that lack these selectors: getters fall back to the Automatic member and setters do
 * nothing.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    /// <summary>
    /// Constants for the NSToolbar type.
    /// </summary>
    public static class NSToolbar_BigSur
    {
        public static NSString NSToolbarSidebarTrackingSeparatorItemIdentifier
        {
            get
            {
                // Looked up from AppKit's exported symbols on every read; the value is not cached.
                return ObjectiveCRuntime.GetExtern<NSString>("AppKit", "NSToolbarSidebarTrackingSeparatorItemIdentifier");
            }
        }
    }

    /// <summary>
    /// Extension methods on NSWindow type.
    /// </summary>
    public static class NSWindow_BigSur
    {
        public static NSWindowToolbarStyle GetToolbarStyle(this NSWindow window)
        {
            if (window.RespondsToSelector("toolbarStyle"))
            {
                // The native reply is an NSInteger and is converted through long into the enum.
                return (NSWindowToolbarStyle)(long)((Id)window).SendMessage<NSInteger>("toolbarStyle", new object[] {});
            }
            else
            {
                // Fallback when the window lacks the selector.
                return NSWindowToolbarStyle.NSWindowToolbarStyleAutomatic;
            }
        }
        
        public static void SetToolbarStyle(this NSWindow window, NSWindowToolbarStyle toolbarStyle)
        {
            // When the selector is missing the call is silently skipped, so a later
            // GetToolbarStyle reports Automatic.
            if (window.RespondsToSelector("setToolbarStyle:"))
            {
                ((Id)window).SendMessage("setToolbarStyle:", (NSInteger)(long)toolbarStyle);
            }
        }

        public static NSTitlebarSeparatorStyle GetTitlebarSeparatorStyle(this NSWindow window)
        {
            if (window.RespondsToSelector("titlebarSeparatorStyle"))
            {
                // Same NSInteger-through-long conversion as GetToolbarStyle.
                return (NSTitlebarSeparatorStyle)(long)((Id)window).SendMessage<NSInteger>("titlebarSeparatorStyle", new object[] {});
            }
            else
            {
                // Fallback when the window lacks the selector.
                return NSTitlebarSeparatorStyle.NSTitlebarSeparatorStyleAutomatic;
            }
        }
        
        public static void SetTitlebarSeparatorStyle(this NSWindow window, NSTitlebarSeparatorStyle titlebarSeparatorStyle)
        {
            // The enum goes back to native as an NSInteger, the reverse of the getter's
            // conversion; nothing is sent when the selector is missing.
            if (window.RespondsToSelector("setTitlebarSeparatorStyle:"))
            {
                ((Id)window).SendMessage("setTitlebarSeparatorStyle:", (NSInteger)(long)titlebarSeparatorStyle);
            }
        }

    }
}

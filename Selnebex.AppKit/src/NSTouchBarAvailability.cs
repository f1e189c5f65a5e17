/*
 * Reports whether the runtime has a class named NSTouchBar before Touch Bar wrappers are used.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    /// <summary>
    /// AppKit functions for NSTouchBar.
    /// </summary>
    public static class NSTouchBarAvailability
    {
        public static bool IsAvailable
        {
            get
            {
                // Lookup runs on every read, not cached; true only for a non-null Id.
                return (Id)Class.Get("NSTouchBar") != null;
            }
        }
    }
}

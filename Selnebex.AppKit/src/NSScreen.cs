/*
 * Binds the native NSScreen class, sending one selector per property through SendMessage and
 * converting the reply to the property's type. MainScreen is a class-level query, so it goes to
 * the shared NSScreenClass object; Frame goes to the screen instance it is read from.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSScreen

    /// <summary>
    /// class NSScreen. A display attached to the computer.
    /// </summary>
    [ObjectiveCClass("NSScreen", IsNative = true)]
    public class NSScreen : NSObject
    {
        #region Constructors

        public NSScreen()
            : base()
        {
        }

        public NSScreen(IntPtr value)
            : base(value)
        {
        }

        protected NSScreen(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        #endregion

        #region Class properties

        public static NSScreen MainScreen
        {
            get
            {
                // Sends mainScreen to the class object on every read, so the managed side never
                // caches a screen between calls.
                return NSScreenClass.SendMessage<NSScreen>("mainScreen");
            }
        }

        #endregion

        #region Instance properties

        public NSRect Frame
        {
            get
            {
                return this.SendMessage<NSRect>("frame");
            }
        }

        #endregion

        #region Class fields

        /// <summary>
        /// Computed once, when the type is initialized, and shared by every class-level message
        /// this type sends.
        /// </summary>
        public static readonly Class NSScreenClass = Class.Get(typeof(NSScreen));

        #endregion
    }

    #endregion
}

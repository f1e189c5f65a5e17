/*
 * Wraps the native running application class, exposing only the bundle identifier, fetched by
 * message on each read.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSRunningApplication

    /// <summary>
    /// class NSRunningApplication. A running application.
    /// </summary>
    [ObjectiveCClass("NSRunningApplication", IsNative = true)]
    public class NSRunningApplication : NSObject
    {
        #region Constructors

        public NSRunningApplication()
            : base()
        {
        }

        /// <summary>
        /// Wraps a running application already held as a native pointer.
        /// </summary>
        public NSRunningApplication(IntPtr value)
            : base(value)
        {
        }

        protected NSRunningApplication(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        #endregion

        #region Instance properties

        /// <summary>
        /// The native side reports nil for a process with no bundle identifier, so callers should
        /// be ready for no value.
        /// </summary>
        public NSString BundleIdentifier
        {
            get
            {
                return this.SendMessage<NSString>("bundleIdentifier");
            }
        }

        #endregion

        #region Class fields

        public static readonly Class NSRunningApplicationClass = Class.Get(typeof(NSRunningApplication));

        #endregion
    }

    #endregion
}

/*
 * Wraps the native print info class with its constructors and class object only; it adds no
 * properties of its own, so any print settings are reached by sending messages through the
 * inherited members.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSPrintInfo

    /// <summary>
    /// class NSPrintInfo. An object that stores information that is used to generate printed output.
    /// </summary>
    [ObjectiveCClass("NSPrintInfo", IsNative = true)]
    public class NSPrintInfo : NSObject
    {
        #region Constructors

        public NSPrintInfo()
            : base()
        {
        }

        public NSPrintInfo(IntPtr value)
            : base(value)
        {
        }

        /// <summary>
        /// Lets a subclass run a named native initializer with its arguments, as NSButton's frame
        /// constructor does along its chain.
        /// </summary>
        protected NSPrintInfo(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        #endregion

        #region Instance properties

        #endregion

        #region Class fields

        public static readonly Class NSPrintInfoClass = Class.Get(typeof(NSPrintInfo));

        #endregion
    }

    #endregion
}

/*
 * Wraps the native print operation class with its constructors and class object only; it adds no
 * properties or methods, so an operation is driven by sending messages through the inherited
 * members.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSPrintOperation

    /// <summary>
    /// class NSPrintOperation. An object that controls operations that generate printed output.
    /// </summary>
    [ObjectiveCClass("NSPrintOperation", IsNative = true)]
    public class NSPrintOperation : NSObject
    {
        #region Constructors

        public NSPrintOperation()
            : base()
        {
        }

        /// <summary>
        /// Wraps a native print operation already held as a pointer, such as one returned from a
        /// message.
        /// </summary>
        public NSPrintOperation(IntPtr value)
            : base(value)
        {
        }

        protected NSPrintOperation(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        #endregion

        #region Instance properties

        #endregion

        #region Class fields

        public static readonly Class NSPrintOperationClass = Class.Get(typeof(NSPrintOperation));

        #endregion
    }

    #endregion
}

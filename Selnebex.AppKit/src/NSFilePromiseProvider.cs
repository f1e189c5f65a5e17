namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSFilePromiseProvider

    /// <summary>
    /// class NSFilePromiseProvider. An abstract class used to vend a file or collection of files through a delegate.
    /// </summary>
    /// <remarks>
    /// <para>See the NSFilePromiseProvider class reference docs.</para>
    /// </remarks>
    [ObjectiveCClass("NSFilePromiseProvider", IsNative = true)]
    public class NSFilePromiseProvider : NSObject
    {
        #region Constructors

        /// <summary>
        /// Wrapper with no members of its own; only construction and the class handle are exposed
        /// here.
        /// </summary>
        public NSFilePromiseProvider()
            : base()
        {
        }

        /// <summary>
        /// Adopts an existing native pointer as is, without sending an init message.
        /// </summary>
        public NSFilePromiseProvider(IntPtr value)
            : base(value)
        {
        }

        /// <summary>
        /// Forwards a caller-chosen init selector and arguments to NSObject.
        /// </summary>
        protected NSFilePromiseProvider(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        #endregion

        #region Class methods

        #endregion

        #region Instance methods

        #endregion

        #region Instance properties

        #endregion

        #region Class fields

        /// <summary>
        /// Native class handle, resolved once from the ObjectiveCClass attribute on this type.
        /// </summary>
        public static readonly Class NSFilePromiseProviderClass = Class.Get(typeof(NSFilePromiseProvider));

        #endregion
    }

    #endregion
}

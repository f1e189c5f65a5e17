/*
 * Wraps the native workspace object so managed code can list running applications, read details of
 * the active application and open URLs. Every member forwards to native code through SendMessage.
 * The static property sends its message to the class object held in NSWorkspaceClass and gets back
 * the shared instance. The instance members send theirs to that instance. Results come back
 * unconverted, as NSArray, NSDictionary or bool.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSWorkspace

    /// <summary>
    /// class NSWorkspace. The shared workspace: running applications and opening URLs.
    /// </summary>
    [ObjectiveCClass("NSWorkspace", IsNative = true)]
    public class NSWorkspace : NSObject
    {
        #region Constructors

        public NSWorkspace()
            : base()
        {
        }

        public NSWorkspace(IntPtr value)
            : base(value)
        {
        }

        protected NSWorkspace(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        #endregion

        #region Class properties

        public static NSWorkspace SharedWorkspace
        {
            get
            {
                return NSWorkspaceClass.SendMessage<NSWorkspace>("sharedWorkspace");
            }
        }

        #endregion

        #region Instance properties

        public NSArray RunningApplications
        {
            get
            {
                return this.SendMessage<NSArray>("runningApplications");
            }
        }

        public NSDictionary ActiveApplication
        {
            get
            {
                return this.SendMessage<NSDictionary>("activeApplication");
            }
        }

        #endregion

        #region Instance methods

        /// <summary>
        /// The URL wrapper goes in as the message argument, and the native BOOL reply is read as a
        /// bool.
        /// </summary>
        public bool OpenURL(NSURL url)
        {
            return this.SendMessage<bool>("openURL:", url);
        }

        #endregion

        #region Class fields

        /// <summary>
        /// Class object looked up once for this type; it receives class-level messages such as
        /// sharedWorkspace.
        /// </summary>
        public static readonly Class NSWorkspaceClass = Class.Get(typeof(NSWorkspace));

        #endregion
    }

    #endregion
}

namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSApplication

    /// <summary>
    /// class NSApplication. The application object: its event loop, windows and delegate.
    /// </summary>
    [ObjectiveCClass("NSApplication", IsNative = true)]
    public class NSApplication : NSObject
    {
        #region Constructors

        public NSApplication()
            : base()
        {
        }

        public NSApplication(IntPtr value)
            : base(value)
        {
        }

        protected NSApplication(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        #endregion

        #region Class properties

        public static NSApplication SharedApplication
        {
            get
            {
                return NSApplicationClass.SendMessage<NSApplication>("sharedApplication");
            }
        }

        #endregion

        #region Class methods

        /// <summary>
        /// Starts the application object on the current thread, which becomes the main thread: a pool
        /// for the objects autoreleased before the run loop starts, the process named after the
        /// program (GNUstep names it after the dotnet host otherwise), then the shared application.
        /// </summary>
        public static void Bootstrap()
        {
            new NSAutoreleasePool();
            var name = System.Reflection.Assembly.GetEntryAssembly()?.GetName().Name;
            if (name != null)
            {
                Class.Get("NSProcessInfo").SendMessage<Id>("processInfo").SendMessage("setProcessName:", (NSString)name);
            }

            _ = SharedApplication;
        }

        /// <summary>
        /// Loads the nib of that name (with or without its extension) from the main bundle, with the
        /// shared application as its owner.
        /// </summary>
        public static void LoadNib(string nibName)
        {
            var nib = new Id(Class.Get("NSNib").SendMessage<IntPtr>("alloc")).SendMessage<Id>("initWithNibNamed:bundle:", (NSString)System.IO.Path.GetFileNameWithoutExtension(nibName), NSBundle.MainBundle);
            if (nib == null || !nib.SendMessage<bool>("instantiateWithOwner:topLevelObjects:", SharedApplication, IntPtr.Zero))
            {
                throw new InvalidOperationException("The nib " + nibName + " could not be loaded from " + (string)NSBundle.MainBundle.SendMessage<NSString>("bundlePath"));
            }
        }

        /// <summary>
        /// Runs the shared application's event loop until it terminates.
        /// </summary>
        public static void RunApplication()
        {
            SharedApplication.Run();
        }

        #endregion

        #region Instance properties

        public Id Delegate
        {
            get
            {
                return this.SendMessage<Id>("delegate");
            }
            set
            {
                this.SendMessage("setDelegate:", value);
            }
        }

        public bool IsActive
        {
            get
            {
                return this.SendMessage<bool>("isActive");
            }
        }

        public bool IsHidden
        {
            get
            {
                return this.SendMessage<bool>("isHidden");
            }
        }

        #endregion

        #region Instance methods

        public void Hide(Id sender)
        {
            this.SendMessage("hide:", sender);
        }

        public void UnhideWithoutActivation()
        {
            this.SendMessage("unhideWithoutActivation");
        }

        /// <summary>
        /// Ends the process inside the call once the delegate agrees.
        /// </summary>
        public void Terminate(Id sender)
        {
            this.SendMessage("terminate:", sender);
        }

        public void Run()
        {
            this.SendMessage("run");
        }

        #endregion

        #region Class fields

        public static readonly Class NSApplicationClass = Class.Get(typeof(NSApplication));

        #endregion
    }

    #endregion
}

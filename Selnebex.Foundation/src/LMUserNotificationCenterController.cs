using System;

using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for LMUserNotificationCenterController
	/// </summary>
	[ObjectiveCClass("LMUserNotificationCenterController", IsNative=false)]
	public class LMUserNotificationCenterController : NSObject
	{
		public static readonly Class LMUserNotificationCenterControllerClass = Class.Get(typeof(LMUserNotificationCenterController));

		/// <summary>
		/// Gets the shared controller instance.
		/// </summary>
		private static LMUserNotificationCenterController m_sharedController;
		
		/// <summary>
		/// Creates a new instance based from its Objective-C pointer.
		/// </summary>
		/// <param name="nativePointer">The native pointer.</param> 
		public LMUserNotificationCenterController(IntPtr nativePointer) : base(nativePointer)
		{
		}

		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public LMUserNotificationCenterController() : base()
		{
			
			// Register delegate methods in alloc as notifications can be delivered as we initialize
			NSUserNotificationCenter.DefaultUserNotificationCenter.Delegate = this;
		}

        /// <summary>
        /// Gets the shared controller, creating it on first use.
        /// </summary>
        public static LMUserNotificationCenterController SharedController
        {
            get
            {
                // Lazy creation is not locked, so two threads reading this at once can each build
                // a controller, and the later one becomes the center's delegate.
                if (m_sharedController == null)
                {
					// The constructor makes this instance the default center's delegate, so the
					// first read of this property is what starts routing delivery and activation
					// callbacks into the events below.
					m_sharedController = new LMUserNotificationCenterController();
                }

                return m_sharedController;
            }
        }

        /// <summary>
        /// Initiates the presentation of a user notification.
        /// </summary>
        public void DeliverNotification(NSUserNotification notification)
        {
            // Goes straight to the default center; this controller keeps no record of what it
            // delivered.
            NSUserNotificationCenter.DefaultUserNotificationCenter.DeliverNotification(notification);
        }

        /// <summary>
        /// Removes all of the app’s notifications that are displayed.
        /// </summary>
		public void RemoveAllDeliveredNotifications()
        {
            NSUserNotificationCenter.DefaultUserNotificationCenter.RemoveAllDeliveredNotifications();
        }

        /// <summary>
        /// Removes the specified user notification from the set of displayed notifications.
        /// 
        /// Withdraws a user notification you’ve already delivered and that no longer 
        /// requires the user’s attention. Only notifications that are still present 
        /// in the Notification Center are withdrawn; withdrawing a non-delivered or nonexistent notification has no effect.
        /// </summary>
        /// <param name="notification">The notification to remove.</param>
		public void RemoveDeliveredNotification(NSUserNotification notification)
        {
            NSUserNotificationCenter.DefaultUserNotificationCenter.RemoveDeliveredNotification(notification);
        }

        #region delegate event support methods

        /// <summary>
        /// Delegate event for the _UserNotificationCenterDidDeliverNotification method.
        /// </summary>
		public event EventHandler<LMUserNotificationCenterControllerEventArgs> DidDeliverNotification;

        /// <summary>
        /// Delegate event for the _UserNotificationCenterDidActivateNotification method.
        /// </summary>
        public event EventHandler<LMUserNotificationCenterControllerEventArgs> DidActivateNotification;

        /// <summary>
        /// Delegate event for the _UserNotificationCenterShouldPresentNotification method.
        /// </summary>
        public event ShouldPresentNotificationDelegate ShouldPresentNotification;

		/// <summary>
		/// Returning false keeps a notification from being shown while the app is frontmost.
		/// </summary>
		public delegate bool ShouldPresentNotificationDelegate(object sender, LMUserNotificationCenterControllerEventArgs eventArgs);

        #endregion
        #region Exported delegate instance methods

        [ObjectiveCMessage("userNotificationCenter:didDeliverNotification:")]
        public void _UserNotificationCenterDidDeliverNotification(NSUserNotificationCenter center, NSUserNotification notification)
        {
            // With no subscribers the callback is dropped; the notification is not kept for
            // handlers added later.
            if (DidDeliverNotification != null)
            {
                DidDeliverNotification(this, new LMUserNotificationCenterControllerEventArgs(notification));
            }
        }

        /// <summary>
        /// Raised when the user clicks or acts on a notification, with the same null-subscriber
        /// rule as delivery.
        /// </summary>
        [ObjectiveCMessage("userNotificationCenter:didActivateNotification:")]
        public void _UserNotificationCenterDidActivateNotification(NSUserNotificationCenter center, NSUserNotification notification)
		{
			if (DidActivateNotification != null)
			{
				DidActivateNotification(this, new LMUserNotificationCenterControllerEventArgs(notification));
			}
		}

		[ObjectiveCMessage("userNotificationCenter:shouldPresentNotification:")]
		public bool _UserNotificationCenterShouldPresentNotification(NSUserNotificationCenter center,
		                                                             NSUserNotification notification)
		{
			// The sender is always this controller, not the center passed in by the native side.
			bool? presentNotification = ShouldPresentNotification?.Invoke(this, new LMUserNotificationCenterControllerEventArgs(notification));

			// A missing handler list yields null, which counts as consent, so notifications are
			// shown unless some handler returns false; with several handlers only the last one's
			// result is used.
			return !presentNotification.HasValue || presentNotification.Value;
		}
		#endregion
	}

    /// <summary>
    /// Delegate event arguments for some delegate events on the LMUserNotificationCenterController.
    /// </summary>
    public class LMUserNotificationCenterControllerEventArgs : EventArgs
    {
		/// <summary>
		/// Only this constructor sets the value, so it stays fixed for the life of the arguments.
		/// </summary>
		public NSUserNotification Notification { get; private set; }

        public LMUserNotificationCenterControllerEventArgs(NSUserNotification notification)
        {
			Notification = notification;
        }
	}
}

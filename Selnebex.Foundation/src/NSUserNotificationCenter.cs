/*
 * Drives notification delivery through NSUserNotificationCenter. The shared center is fetched from
 * the class handle on each read. Its instance messages then deliver or remove NSUserNotification
 * objects and get or set the delegate that the center calls back. Delivery and removal pass the
 * wrapped notification as the message argument.
 */
using System;
using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSUserNotificationCenter
	/// </summary>
	[ObjectiveCClass("NSUserNotificationCenter", IsNative = true)]
	public class NSUserNotificationCenter : NSObject
	{
		public static readonly Class NSUserNotificationCenterClass = Class.Get(typeof(NSUserNotificationCenter));

		#region Constructors

		public NSUserNotificationCenter() : base()
		{
		}

		public NSUserNotificationCenter(IntPtr value) : base(value)
		{
		}

		protected NSUserNotificationCenter(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion

		#region Class properties

		public static NSUserNotificationCenter DefaultUserNotificationCenter
		{
			get
			{
				// Sent to the class, not to an instance; each read sends the message again.
				return NSUserNotificationCenterClass.SendMessage<NSUserNotificationCenter>("defaultUserNotificationCenter");
			}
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

		#endregion

		#region Instance methods

		public void DeliverNotification(NSUserNotification notification)
		{
			this.SendMessage("deliverNotification:", notification);
		}

		public void RemoveAllDeliveredNotifications()
		{
			// Clears every notification this center has delivered, not only those sent through
			// DeliverNotification.
			this.SendMessage("removeAllDeliveredNotifications");
		}

		public void RemoveDeliveredNotification(NSUserNotification notification)
		{
			this.SendMessage("removeDeliveredNotification:", notification);
		}

		#endregion
	}
}

/*
 * Binds NSUserNotification with constructors only. The parameterless constructor allocates and
 * inits an empty notification, which NSUserNotificationCenter can then deliver or remove.
 */
using System;
using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSUserNotification
	/// </summary>
	[ObjectiveCClass("NSUserNotification", IsNative = true)]
	public class NSUserNotification : NSObject
	{
		public static readonly Class NSUserNotificationClass = Class.Get(typeof(NSUserNotification));

		#region Constructors

		/// <summary>
		/// Sends alloc to the class this type resolves to, then init, and keeps the pointer that
		/// init returns.
		/// </summary>
		public NSUserNotification() : base()
		{
		}

		public NSUserNotification(IntPtr value) : base(value)
		{
		}

		protected NSUserNotification(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion
	}
}

using System;
using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSNotification, a message posted to the observers of a name.
	/// </summary>
	[ObjectiveCClass("NSNotification", IsNative = true)]
	public class NSNotification : NSObject
	{
		public static readonly Class NSNotificationClass = Class.Get(typeof(NSNotification));

		#region Constructors

		public NSNotification() : base()
		{
		}

		public NSNotification(IntPtr value) : base(value)
		{
		}

		protected NSNotification(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion

		#region Instance properties

		public Id Object
		{
			get
			{
				return this.SendMessage<Id>("object");
			}
		}

		#endregion
	}
}

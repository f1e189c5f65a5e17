using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSUserNotificationAction
	/// </summary>
	[ObjectiveCClass("NSUserNotificationAction", IsNative=true)]
	public class NSUserNotificationAction : NSObject
	{
		public static readonly Class NSUserNotificationActionClass = Class.Get(typeof(NSUserNotificationAction));

		#region Constructors

		public NSUserNotificationAction() : base()
		{
		}

		public NSUserNotificationAction(global::System.IntPtr value) : base(value)
		{
		}

		protected NSUserNotificationAction(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion


		#region Class methods

		public static Selnebex.Foundation.NSUserNotificationAction ActionWithIdentifierTitle(Selnebex.Foundation.NSString identifier, Selnebex.Foundation.NSString title)
		{
			return ObjectiveCRuntime.SendMessage<Selnebex.Foundation.NSUserNotificationAction>(NSUserNotificationActionClass, "actionWithIdentifier:title:", identifier, title);
		}

		#endregion


		#region Instance properties

		public Selnebex.Foundation.NSString Identifier
		{
			get
			{
				return this.SendMessage<Selnebex.Foundation.NSString>("identifier");
			}
		}

		public Selnebex.Foundation.NSString Title
		{
			get
			{
				return this.SendMessage<Selnebex.Foundation.NSString>("title");
			}
		}
		#endregion
	}
}

/*
 * A binding for WebKit content worlds that offers an instance name plus class-level factories for
 * the shared worlds and for named worlds.
 */
using System;
using Selnebex;
using Selnebex.Foundation;

namespace Selnebex.WebKit
{
	[ObjectiveCClass(IsNative = false)]
	public class WKContentWorld : NSObject
	{
		public static readonly Class WKContentWorldClass = Class.Get(typeof(WKContentWorld));

		#region - Managed section -

		public WKContentWorld()
		{
		}

		public WKContentWorld(IntPtr nativePointer) : base(nativePointer)
		{
		}

		public NSString Name
		{
			get
			{
				
				return base.SendMessage<NSString>("name");
			}
		}

		/// <summary>
		/// These static members send messages to the class handle rather than to an instance.
		/// </summary>
		public static WKContentWorld DefaultClientWorld
		{
			get
			{
				return ObjectiveCRuntime.SendMessage<WKContentWorld>(WKContentWorldClass, "defaultClientWorld");
			}
		}

		public static WKContentWorld PageWorld
		{
			get
			{
				return ObjectiveCRuntime.SendMessage<WKContentWorld>(WKContentWorldClass, "pageWorld");
			}
		}


		/// <summary>
		/// The name is passed through as given; the native side decides how named worlds are looked
		/// up or created.
		/// </summary>
		public static WKContentWorld WorldWithName(NSString name)
		{
			return ObjectiveCRuntime.SendMessage<WKContentWorld>(WKContentWorldClass, "worldWithName:", name);
		}
		#endregion
	}
}

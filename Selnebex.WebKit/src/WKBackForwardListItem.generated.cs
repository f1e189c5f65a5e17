/*
 * A read-only binding for one back-forward list entry; each property sends its native getter and
 * wraps the reply.
 */
using System;
using Selnebex.Foundation;

namespace Selnebex.WebKit
{
	[ObjectiveCClass(IsNative = false)]
	public class WKBackForwardListItem : NSObject
	{
		public static readonly Class WKBackForwardListItemClass = Class.Get(typeof(WKBackForwardListItem));

		#region - Managed section -

		public WKBackForwardListItem()
		{
		}

		public WKBackForwardListItem(IntPtr nativePointer) : base(nativePointer)
		{
		}

		public WKBackForwardListItem(NSCoder decoder) : base("initWithCoder:", decoder)
		{
		}

		public NSURL URL
		{
			get
			{
				
				return base.SendMessage<NSURL>("URL");
			}
		}

		/// <summary>
		/// Read with the separate "initialURL" message, so it may differ from URL.
		/// </summary>
		public NSURL InitialURL
		{
			get
			{
				
				return base.SendMessage<NSURL>("initialURL");
			}
		}

		public NSString Title
		{
			get
			{
				
				return base.SendMessage<NSString>("title");
			}
		}

		#endregion

	}
}

/*
 * A managed binding for a WebKit back-forward list. Each member sends the matching Objective-C
 * message and wraps the reply, so the managed side keeps no state of its own.
 */
using System;
using Selnebex.Foundation;

namespace Selnebex.WebKit
{
	[ObjectiveCClass(IsNative = false)]
	public class WKBackForwardList : NSObject
	{
		public static readonly Class WKBackForwardListClass = Class.Get(typeof(WKBackForwardList));

		#region - Managed section -

		public WKBackForwardList()
		{
		}

		public WKBackForwardList(IntPtr nativePointer) : base(nativePointer)
		{
		}

		/// <summary>
		/// Unarchiving constructor; the native object is initialized through initWithCoder:.
		/// </summary>
		public WKBackForwardList(NSCoder decoder) : base("initWithCoder:", decoder)
		{
		}

		public WKBackForwardListItem BackItem
		{
			get
			{
				
				return base.SendMessage<WKBackForwardListItem>("backItem");
			}
		}

		public WKBackForwardListItem CurrentItem
		{
			get
			{
				
				return base.SendMessage<WKBackForwardListItem>("currentItem");
			}
		}

		public WKBackForwardListItem ForwardItem
		{
			get
			{
				
				return base.SendMessage<WKBackForwardListItem>("forwardItem");
			}
		}

		/// <summary>
		/// The index is forwarded unchanged, and the native side interprets it.
		/// </summary>
		public WKBackForwardListItem ItemAtIndex(NSInteger index)
		{
			
			return base.SendMessage<WKBackForwardListItem>("itemAtIndex:", index );
		}

		/// <summary>
		/// The back and forward lists are returned as a plain NSArray, so callers must wrap the
		/// elements themselves.
		/// </summary>
		public NSArray BackList
		{
			get
			{
				
				return base.SendMessage<NSArray>("backList");
			}
		}

		public NSArray ForwardList
		{
			get
			{
				
				return base.SendMessage<NSArray>("forwardList");
			}
		}

		#endregion

	}
}

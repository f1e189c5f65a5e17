/*
 * A read-only binding for frame information that exposes the main-frame flag, the request and the
 * security origin.
 */
using System;
using Selnebex.Foundation;

namespace Selnebex.WebKit
{
	[ObjectiveCClass(IsNative = false)]
	public class WKFrameInfo : NSObject
	{
		public static readonly Class WKFrameInfoClass = Class.Get(typeof(WKFrameInfo));

		#region - Managed section -

		public WKFrameInfo()
		{
		}

		public WKFrameInfo(IntPtr nativePointer) : base(nativePointer)
		{
		}

		public WKFrameInfo(NSCoder decoder) : base("initWithCoder:", decoder)
		{
		}

		/// <summary>
		/// The native getter is named "isMainFrame", following the Objective-C convention for
		/// boolean getters, not "mainFrame".
		/// </summary>
		public bool MainFrame
		{
			get
			{
				
				return base.SendMessage<bool>("isMainFrame");
			}
		}

		public NSURLRequest Request
		{
			get
			{
				
				return base.SendMessage<NSURLRequest>("request");
			}
		}

		public WKSecurityOrigin SecurityOrigin
		{
			get
			{
				
				return base.SendMessage<WKSecurityOrigin>("securityOrigin");
			}
		}

		#endregion

	}
}

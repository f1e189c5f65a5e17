/*
 * A read-only binding for a navigation action. It exposes the request, the source and target
 * frames, the download flag, and the mouse button, modifier keys and navigation type that
 * triggered the action.
 */
using System;
using Selnebex;
using Selnebex.Foundation;

namespace Selnebex.WebKit
{
	[ObjectiveCClass(IsNative = false)]
	public class WKNavigationAction : NSObject
	{
		public static readonly Class WKNavigationActionClass = Class.Get(typeof(WKNavigationAction));

		#region - Managed section -

		public WKNavigationAction()
		{
		}

		public WKNavigationAction(IntPtr nativePointer) : base(nativePointer)
		{
		}

		public WKNavigationAction(NSCoder decoder) : base("initWithCoder:", decoder)
		{
		}

		public NSURLRequest Request
		{
			get
			{
				
				return base.SendMessage<NSURLRequest>("request");
			}
		}

		public WKFrameInfo SourceFrame
		{
			get
			{
				
				// Source and target frames are fetched separately on every access and may be
				// different objects.
				return base.SendMessage<WKFrameInfo>("sourceFrame");
			}
		}

		public WKFrameInfo TargetFrame
		{
			get
			{
				
				return base.SendMessage<WKFrameInfo>("targetFrame");
			}
		}

		public bool ShouldPerformDownload
		{
			get
			{
				
				return base.SendMessage<bool>("shouldPerformDownload");
			}
		}

		/// <summary>
		/// The button number is returned as a native NSInteger, with no mapping to a managed enum.
		/// </summary>
		public NSInteger ButtonNumber
		{
			get
			{
				
				return base.SendMessage<NSInteger>("buttonNumber");
			}
		}

		/// <summary>
		/// The native modifier mask is reinterpreted directly as the AppKit NSModifierFlags enum.
		/// </summary>
		public Selnebex.AppKit.NSModifierFlags ModifierFlags
		{
			get
			{
				
				return base.SendMessage<Selnebex.AppKit.NSModifierFlags>("modifierFlags");
			}
		}

		public WKNavigationType NavigationType
		{
			get
			{
				
				return base.SendMessage<WKNavigationType>("navigationType");
			}
		}

		#endregion
	}
}

using System;
using Selnebex;
using Selnebex.Foundation;

namespace Selnebex.AppKit
{
	/// <summary>
	/// Defines an Objective-C class binding for NSView
	/// </summary>
	[ObjectiveCClass("NSView", IsNative = true)]
	public class NSView : NSObject
	{
		public static readonly Class NSViewClass = Class.Get(typeof(NSView));

		#region Constructors

		public NSView() : base()
		{
		}

		public NSView(IntPtr value) : base(value)
		{
		}

		protected NSView(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		public NSView(NSRect frameRect) : base("initWithFrame:", frameRect)
		{
		}

		public NSView(NSCoder decoder) : base("initWithCoder:", decoder)
		{
		}

		#endregion

		#region Instance properties

		public NSWindow Window
		{
			get
			{
				return this.SendMessage<NSWindow>("window");
			}
		}

		#endregion
	}
}

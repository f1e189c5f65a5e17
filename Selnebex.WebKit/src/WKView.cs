/*
 * A bare NSView binding for WebKit's WKView, with constructors only.
 */
using System;
using Selnebex.AppKit;
using Selnebex.Foundation;

namespace Selnebex.WebKit
{
    [ObjectiveCClass(IsNative = false)]
    public class WKView : NSView
    {

        public static readonly Class WKViewClass = Class.Get(typeof(WKView));

		#region - Managed section -

		public WKView()
		{
		}

		public WKView(IntPtr nativePointer) : base(nativePointer)
		{
		}

		public WKView(NSCoder decoder) : base("initWithCoder:", decoder)
		{
		}
		#endregion
	}
}

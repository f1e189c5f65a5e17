/*
 * A plain binding for a WebKit navigation object, with no members beyond its constructors.
 */
using System;
using Selnebex.Foundation;

namespace Selnebex.WebKit
{
	[ObjectiveCClass(IsNative = false)]
	public class WKNavigation : NSObject
	{
		public static readonly Class WKNavigationClass = Class.Get(typeof(WKNavigation));

		#region - Managed section -

		public WKNavigation()
		{
		}

		public WKNavigation(IntPtr nativePointer) : base(nativePointer)
		{
		}

		public WKNavigation(NSCoder decoder) : base("initWithCoder:", decoder)
		{
		}
		#endregion
	}
}

using System;
using Selnebex;
using Selnebex.Foundation;

namespace Selnebex.AppKit
{
	/// <summary>
	/// Defines an Objective-C class binding for NSToolbarItem
	/// </summary>
	[ObjectiveCClass("NSToolbarItem", IsNative = true)]
	public class NSToolbarItem : NSObject
	{
		public static readonly Class NSToolbarItemClass = Class.Get(typeof(NSToolbarItem));

		#region Constructors

		public NSToolbarItem() : base()
		{
		}

		public NSToolbarItem(IntPtr value) : base(value)
		{
		}

		protected NSToolbarItem(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		public NSToolbarItem(NSString itemIdentifier) : base("initWithItemIdentifier:", itemIdentifier)
		{
		}

		#endregion
	}
}

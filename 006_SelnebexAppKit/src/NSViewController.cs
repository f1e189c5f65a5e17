using System;
using Selnebex;
using Selnebex.Foundation;

namespace Selnebex.AppKit
{
	/// <summary>
	/// Defines an Objective-C class binding for NSViewController
	/// </summary>
	[ObjectiveCClass("NSViewController", IsNative = true)]
	public class NSViewController : NSObject
	{
		public static readonly Class NSViewControllerClass = Class.Get(typeof(NSViewController));

		#region Constructors

		public NSViewController() : base()
		{
		}

		public NSViewController(IntPtr value) : base(value)
		{
		}

		protected NSViewController(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		public NSViewController(NSString nibNameOrNil, NSBundle nibBundleOrNil) : base("initWithNibName:bundle:", nibNameOrNil, nibBundleOrNil)
		{
		}

		#endregion
	}
}

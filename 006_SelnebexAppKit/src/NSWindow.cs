using System;
using Selnebex;
using Selnebex.Foundation;

namespace Selnebex.AppKit
{
	/// <summary>
	/// Defines an Objective-C class binding for NSWindow
	/// </summary>
	[ObjectiveCClass("NSWindow", IsNative = true)]
	public class NSWindow : NSObject
	{
		public static readonly Class NSWindowClass = Class.Get(typeof(NSWindow));

		#region Constructors

		public NSWindow() : base()
		{
		}

		public NSWindow(IntPtr value) : base(value)
		{
		}

		protected NSWindow(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion
	}
}

using System;
using Selnebex;
using Selnebex.Foundation;

namespace Selnebex.AppKit
{
	/// <summary>
	/// Defines an Objective-C class binding for NSPasteboard
	/// </summary>
	[ObjectiveCClass("NSPasteboard", IsNative = true)]
	public class NSPasteboard : NSObject
	{
		public static readonly Class NSPasteboardClass = Class.Get(typeof(NSPasteboard));

		#region Constructors

		public NSPasteboard() : base()
		{
		}

		public NSPasteboard(IntPtr value) : base(value)
		{
		}

		protected NSPasteboard(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion
	}
}

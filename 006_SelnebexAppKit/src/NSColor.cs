using System;
using Selnebex;
using Selnebex.Foundation;

namespace Selnebex.AppKit
{
	/// <summary>
	/// Defines an Objective-C class binding for NSColor
	/// </summary>
	[ObjectiveCClass("NSColor", IsNative = true)]
	public class NSColor : NSObject
	{
		public static readonly Class NSColorClass = Class.Get(typeof(NSColor));

		#region Constructors

		public NSColor() : base()
		{
		}

		public NSColor(IntPtr value) : base(value)
		{
		}

		protected NSColor(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion
	}
}

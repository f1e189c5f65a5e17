using System;
using Selnebex;
using Selnebex.Foundation;

namespace Selnebex.AppKit
{
	/// <summary>
	/// Defines an Objective-C class binding for NSSplitView
	/// </summary>
	[ObjectiveCClass("NSSplitView", IsNative = true)]
	public class NSSplitView : NSView
	{
		public static readonly Class NSSplitViewClass = Class.Get(typeof(NSSplitView));

		#region Constructors

		public NSSplitView() : base()
		{
		}

		public NSSplitView(IntPtr value) : base(value)
		{
		}

		protected NSSplitView(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion
	}
}

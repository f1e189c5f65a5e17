using System;
using Selnebex;
using Selnebex.Foundation;

namespace Selnebex.AppKit
{
	/// <summary>
	/// Defines an Objective-C class binding for NSPrintInfo
	/// </summary>
	[ObjectiveCClass("NSPrintInfo", IsNative = true)]
	public class NSPrintInfo : NSObject
	{
		public static readonly Class NSPrintInfoClass = Class.Get(typeof(NSPrintInfo));

		#region Constructors

		public NSPrintInfo() : base()
		{
		}

		public NSPrintInfo(IntPtr value) : base(value)
		{
		}

		protected NSPrintInfo(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion
	}
}

using System;
using Selnebex;
using Selnebex.Foundation;

namespace Selnebex.AppKit
{
	/// <summary>
	/// Defines an Objective-C class binding for NSPrintOperation
	/// </summary>
	[ObjectiveCClass("NSPrintOperation", IsNative = true)]
	public class NSPrintOperation : NSObject
	{
		public static readonly Class NSPrintOperationClass = Class.Get(typeof(NSPrintOperation));

		#region Constructors

		public NSPrintOperation() : base()
		{
		}

		public NSPrintOperation(IntPtr value) : base(value)
		{
		}

		protected NSPrintOperation(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion
	}
}

/*
 * Wraps a native formatter and adds nothing beyond the three usual constructors: a default one,
 * one from an existing native pointer, and a protected one that passes a selector and its
 * arguments to the base class.
 */
using System;
using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSFormatter
	/// </summary>
	[ObjectiveCClass("NSFormatter", IsNative = true)]
	public class NSFormatter : NSObject
	{
		public static readonly Class NSFormatterClass = Class.Get(typeof(NSFormatter));

		#region Constructors

		public NSFormatter() : base()
		{
		}

		public NSFormatter(IntPtr value) : base(value)
		{
		}

		protected NSFormatter(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion
	}
}

/*
 * Wraps NSURLRequest: a request is built from an NSURL through alloc and initWithURL:, and its URL
 * property sends URL to read back a wrapped NSURL.
 */
using System;
using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSURLRequest
	/// </summary>
	[ObjectiveCClass("NSURLRequest", IsNative = true)]
	public class NSURLRequest : NSObject
	{
		public static readonly Class NSURLRequestClass = Class.Get(typeof(NSURLRequest));

		#region Constructors

		public NSURLRequest() : base()
		{
		}

		public NSURLRequest(IntPtr value) : base(value)
		{
		}

		protected NSURLRequest(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		/// <summary>
		/// Alloc comes first, so the class handle must resolve; initWithURL: then replaces the
		/// pointer with the initialized request.
		/// </summary>
		public NSURLRequest(NSURL URL) : base("initWithURL:", URL)
		{
		}

		#endregion

		#region Instance properties

		public NSURL URL
		{
			get
			{
				return this.SendMessage<NSURL>("URL");
			}
		}

		#endregion
	}
}

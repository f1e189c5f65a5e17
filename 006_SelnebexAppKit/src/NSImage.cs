using System;
using Selnebex;
using Selnebex.Foundation;

namespace Selnebex.AppKit
{
	/// <summary>
	/// Defines an Objective-C class binding for NSImage
	/// </summary>
	[ObjectiveCClass("NSImage", IsNative = true)]
	public class NSImage : NSObject
	{
		public static readonly Class NSImageClass = Class.Get(typeof(NSImage));

		#region Constructors

		public NSImage() : base()
		{
		}

		public NSImage(IntPtr value) : base(value)
		{
		}

		protected NSImage(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		/// <summary>
		/// An image around a CGImage, sized as given (a zero size takes the image's own).
		/// </summary>
		public NSImage(IntPtr cgImage, NSSize size) : base("initWithCGImage:size:", cgImage, size)
		{
		}

		#endregion
	}
}

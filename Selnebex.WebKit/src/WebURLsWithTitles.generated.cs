/*
 * A binding for WebKit's helper that writes URLs with titles to a pasteboard and reads them back.
 * All of its operations are static messages sent to the class handle.
 */
using System;
using Selnebex.AppKit;
using Selnebex.Foundation;

namespace Selnebex.WebKit
{
	[ObjectiveCClass(IsNative = false)]
	public class WebURLsWithTitles : NSObject
	{
		public static readonly Class WebURLsWithTitlesClass = Class.Get(typeof(WebURLsWithTitles));

		#region - Managed section -

		public WebURLsWithTitles()
		{
		}

		public WebURLsWithTitles(IntPtr nativePointer) : base(nativePointer)
		{
		}

		public WebURLsWithTitles(NSCoder decoder) : base("initWithCoder:", decoder)
		{
		}

		/// <summary>
		/// A new NSString is built from the literal on every access, and the literal is also the
		/// pasteboard type name.
		/// </summary>
		public static NSString WebURLsWithTitlesPboardType
		{
			get
			{
				return (NSString) "WebURLsWithTitlesPboardType";
			}
		}


		/// <summary>
		/// Both arrays and the pasteboard are forwarded as given; the native side pairs URLs with
		/// titles.
		/// </summary>
		public static void WriteURLsAndTitlesToPasteboard(NSArray urls, NSArray titles , NSPasteboard pasteboard)
		{
			ObjectiveCRuntime.SendMessage(WebURLsWithTitlesClass, "writeURLs:andTitles:toPasteboard:", urls, titles, pasteboard);
		}

		/// <summary>
		/// URLs and titles are read by separate calls, each returning a plain NSArray.
		/// </summary>
		public static NSArray URLsFromPasteboard(NSPasteboard pasteboard)
		{
			return ObjectiveCRuntime.SendMessage<NSArray>(WebURLsWithTitlesClass, "URLsFromPasteboard:", pasteboard);
		}

		public static NSArray TitlesFromPasteboard(NSPasteboard pasteboard)
		{
			return ObjectiveCRuntime.SendMessage<NSArray>(WebURLsWithTitlesClass, "titlesFromPasteboard:", pasteboard);
		}
		#endregion
	}
}

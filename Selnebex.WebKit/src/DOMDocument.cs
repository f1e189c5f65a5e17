/*
 * Reads a loaded page's DOM through DOMDocument: body and title come back as a wrapped
 * DOMHTMLElement and an NSString, and GetElementById looks up one element by its id attribute.
 * Each member sends one message to the document, so results reflect the page at the time of the
 * call.
 */
using System;
using Selnebex;
using Selnebex.AppKit;
using Selnebex.Foundation;

namespace Selnebex.WebKit
{
	/// <summary>
	/// Defines an Objective-C class binding for DOMDocument, the document of a loaded page
	/// </summary>
	[ObjectiveCClass("DOMDocument", IsNative = true)]
	public class DOMDocument : NSObject
	{
		public static readonly Class DOMDocumentClass = Class.Get(typeof(DOMDocument));

		#region Constructors

		public DOMDocument() : base()
		{
		}

		public DOMDocument(IntPtr value) : base(value)
		{
		}

		protected DOMDocument(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion

		#region Instance properties

		public DOMHTMLElement Body
		{
			get
			{
				// Typed as DOMHTMLElement, so the result also offers InnerHTML.
				return this.SendMessage<DOMHTMLElement>("body");
			}
		}

		public NSString Title
		{
			get
			{
				return this.SendMessage<NSString>("title");
			}
		}

		#endregion

		#region Instance methods

		public DOMElement GetElementById(NSString elementId)
		{
			return this.SendMessage<DOMElement>("getElementById:", elementId);
		}

		#endregion
	}
}

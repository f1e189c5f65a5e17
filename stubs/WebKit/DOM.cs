// Stands in for the WebKit framework on this host: the DOM objects of a frame's page, over the document AngleSharp
// parsed. Each message answers from that document; setting innerHTML changes it and the web view shows it anew.
using System;
using AngleSharp.Dom;
using Selnebex;
using Selnebex.Foundation;

namespace WebKit
{
	/// <summary>
	/// The document of a frame's page.
	/// </summary>
	[ObjectiveCClass("DOMDocument")]
	public class DOMDocument : Selnebex.WebKit.DOMDocument
	{
		private readonly WebFrame frame;

		private readonly IDocument document;

		#region Constructors

		public DOMDocument(IntPtr value) : base(value)
		{
		}

		internal DOMDocument(WebFrame frame, IDocument document) : base()
		{
			this.frame = frame;
			this.document = document;
		}

		#endregion

		#region Instance properties

		public new DOMHTMLElement Body
		{
			[ObjectiveCMessage("body")]
			get
			{
				return DOMHTMLElement.For(this.frame, this.document.Body);
			}
		}

		public new NSString Title
		{
			[ObjectiveCMessage("title")]
			get
			{
				return this.document.Title ?? string.Empty;
			}
		}

		#endregion

		#region Instance methods

		[ObjectiveCMessage("getElementById:")]
		public new DOMHTMLElement GetElementById(NSString elementId)
		{
			return DOMHTMLElement.For(this.frame, this.document.GetElementById(elementId));
		}

		#endregion
	}

	/// <summary>
	/// Defines the class DOMElement for the runtime; every element of an HTML page is a DOMHTMLElement, which
	/// answers DOMElement's messages too. (Declared before DOMHTMLElement, whose class it is the superclass of.)
	/// </summary>
	[ObjectiveCClass("DOMElement")]
	public class DOMElement : Selnebex.WebKit.DOMElement
	{
		public DOMElement(IntPtr value) : base(value)
		{
		}
	}

	/// <summary>
	/// An element of a frame's page.
	/// </summary>
	[ObjectiveCClass("DOMHTMLElement")]
	public class DOMHTMLElement : Selnebex.WebKit.DOMHTMLElement
	{
		private readonly WebFrame frame;

		private readonly IElement element;

		#region Constructors

		public DOMHTMLElement(IntPtr value) : base(value)
		{
		}

		private DOMHTMLElement(WebFrame frame, IElement element) : base()
		{
			this.frame = frame;
			this.element = element;
		}

		#endregion

		#region Instance properties

		/// <summary>
		/// The markup of the element's content; set, it replaces the content and the page is shown anew.
		/// </summary>
		public new NSString InnerHTML
		{
			[ObjectiveCMessage("innerHTML")]
			get
			{
				return this.element.InnerHtml;
			}

			[ObjectiveCMessage("setInnerHTML:")]
			set
			{
				this.element.InnerHtml = (string)value ?? string.Empty;
				this.frame.Redraw();
			}
		}

		#endregion

		#region Instance methods

		/// <summary>
		/// The attribute's value (names are not case-sensitive in HTML), or nil when the element has none.
		/// </summary>
		[ObjectiveCMessage("getAttribute:")]
		public new NSString GetAttribute(NSString name)
		{
			return this.element.GetAttribute(name);
		}

		internal static DOMHTMLElement For(WebFrame frame, IElement element)
		{
			return element == null ? null : new DOMHTMLElement(frame, element).Autorelease<DOMHTMLElement>();
		}

		#endregion
	}
}

/*
 * Extends DOMElement with InnerHTML, which reads or replaces an element's markup by sending
 * innerHTML or setInnerHTML: to the wrapped element.
 */
using System;
using Selnebex;
using Selnebex.AppKit;
using Selnebex.Foundation;

namespace Selnebex.WebKit
{
	/// <summary>
	/// Defines an Objective-C class binding for DOMHTMLElement
	/// </summary>
	[ObjectiveCClass("DOMHTMLElement", IsNative = true)]
	public class DOMHTMLElement : DOMElement
	{
		public static readonly Class DOMHTMLElementClass = Class.Get(typeof(DOMHTMLElement));

		#region Constructors

		public DOMHTMLElement() : base()
		{
		}

		public DOMHTMLElement(IntPtr value) : base(value)
		{
		}

		protected DOMHTMLElement(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion

		#region Instance properties

		public NSString InnerHTML
		{
			get
			{
				return this.SendMessage<NSString>("innerHTML");
			}
			set
			{
				// Replaces the element's children with the parsed markup; a managed string
				// converts to an autoreleased NSString first.
				this.SendMessage("setInnerHTML:", value);
			}
		}

		#endregion
	}
}

/*
 * Wraps DOMElement, whose one message reads an attribute; DOMHTMLElement derives from it and adds
 * access to the markup.
 */
using System;
using Selnebex;
using Selnebex.AppKit;
using Selnebex.Foundation;

namespace Selnebex.WebKit
{
	/// <summary>
	/// Defines an Objective-C class binding for DOMElement
	/// </summary>
	[ObjectiveCClass("DOMElement", IsNative = true)]
	public class DOMElement : NSObject
	{
		public static readonly Class DOMElementClass = Class.Get(typeof(DOMElement));

		#region Constructors

		public DOMElement() : base()
		{
		}

		public DOMElement(IntPtr value) : base(value)
		{
		}

		protected DOMElement(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion

		#region Instance methods

		public NSString GetAttribute(NSString name)
		{
			// The attribute name is sent as an NSString; a managed string argument converts
			// implicitly and is autoreleased.
			return this.SendMessage<NSString>("getAttribute:", name);
		}

		#endregion
	}
}

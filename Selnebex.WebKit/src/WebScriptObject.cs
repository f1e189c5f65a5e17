using System;
using Selnebex;
using Selnebex.AppKit;
using Selnebex.Foundation;

namespace Selnebex.WebKit
{
	/// <summary>
	/// Defines an Objective-C class binding for WebScriptObject, a script object of a page; its keys are the object's properties in script
	/// </summary>
	[ObjectiveCClass("WebScriptObject", IsNative = true)]
	public class WebScriptObject : NSObject
	{
		public static readonly Class WebScriptObjectClass = Class.Get(typeof(WebScriptObject));

		#region Constructors

		public WebScriptObject() : base()
		{
		}

		public WebScriptObject(IntPtr value) : base(value)
		{
		}

		protected WebScriptObject(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion
	}
}

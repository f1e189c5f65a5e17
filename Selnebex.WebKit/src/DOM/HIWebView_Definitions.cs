using System;

using Selnebex;
using Selnebex.Foundation;

namespace Selnebex.WebKit.DOM
{
	/// <summary>
	/// Mirrors the Objective-C HIWebView_Definitions.
	/// </summary>
	[ObjectiveCClass("HIWebView_Definitions", IsNative = true)]
	public class HIWebView_Definitions : NSObject
	{
		/// <summary>
		/// Carries IsNative, so the type binds to the native class of the same name; it adds no
		/// members of its own.
		/// </summary>
		public static readonly Class HIWebView_DefinitionsClass = Class.Get (typeof(HIWebView_Definitions));
		
		#region Constructors
		/// <summary>
		/// Constructor for C#.
		/// </summary>
		public HIWebView_Definitions () {}
		
		/// <summary>
		/// Constructor for C#.
		/// </summary>
		public HIWebView_Definitions(nint value) : base(value) {}
		
		/// <summary>
		/// Constructor for C#.
		/// </summary>
		protected HIWebView_Definitions(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}
		#endregion
	}
}

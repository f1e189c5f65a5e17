using System;

using Selnebex;
using Selnebex.Foundation;

namespace Selnebex.WebKit.DOM
{
	/// <summary>
	/// Mirrors the Objective-C npfunctions_Definitions.
	/// </summary>
	[ObjectiveCClass("npfunctions_Definitions", IsNative = true)]
	public class npfunctions_Definitions : NSObject
	{
		/// <summary>
		/// Carries IsNative, binding to the native class of the same name; it declares only
		/// constructors.
		/// </summary>
		public static readonly Class npfunctions_DefinitionsClass = Class.Get (typeof(npfunctions_Definitions));
		
		#region Constructors
		/// <summary>
		/// Constructor for C#.
		/// </summary>
		public npfunctions_Definitions () {}
		
		/// <summary>
		/// Constructor for C#.
		/// </summary>
		public npfunctions_Definitions(nint value) : base(value) {}
		
		/// <summary>
		/// Constructor for C#.
		/// </summary>
		protected npfunctions_Definitions(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}
		#endregion
	}
}

using System;

using Selnebex;
using Selnebex.Foundation;

namespace Selnebex.WebKit.DOM
{
	/// <summary>
	/// Mirrors the Objective-C npapi_Definitions.
	/// </summary>
	[ObjectiveCClass("npapi_Definitions", IsNative = true)]
	public class npapi_Definitions : NSObject
	{
		/// <summary>
		/// Carries IsNative, binding to the native class of the same name; it declares only
		/// constructors.
		/// </summary>
		public static readonly Class npapi_DefinitionsClass = Class.Get (typeof(npapi_Definitions));
		
		#region Constructors
		/// <summary>
		/// Constructor for C#.
		/// </summary>
		public npapi_Definitions () {}
		
		/// <summary>
		/// Constructor for C#.
		/// </summary>
		public npapi_Definitions(nint value) : base(value) {}
		
		/// <summary>
		/// Constructor for C#.
		/// </summary>
		protected npapi_Definitions(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}
		#endregion
	}
}

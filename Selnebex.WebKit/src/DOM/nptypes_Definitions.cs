using System;

using Selnebex;
using Selnebex.Foundation;

namespace Selnebex.WebKit.DOM
{
	/// <summary>
	/// Mirrors the Objective-C nptypes_Definitions.
	/// </summary>
	[ObjectiveCClass("nptypes_Definitions", IsNative = true)]
	public class nptypes_Definitions : NSObject
	{
		/// <summary>
		/// Carries IsNative, binding to the native class of the same name; it declares only
		/// constructors.
		/// </summary>
		public static readonly Class nptypes_DefinitionsClass = Class.Get (typeof(nptypes_Definitions));
		
		#region Constructors
		/// <summary>
		/// Constructor for C#.
		/// </summary>
		public nptypes_Definitions () {}
		
		/// <summary>
		/// Constructor for C#.
		/// </summary>
		public nptypes_Definitions(nint value) : base(value) {}
		
		/// <summary>
		/// Constructor for C#.
		/// </summary>
		protected nptypes_Definitions(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}
		#endregion
	}
}

using System;

using Selnebex;
using Selnebex.Foundation;

namespace Selnebex.WebKit.DOM
{
	/// <summary>
	/// Mirrors the Objective-C npruntime_Definitions.
	/// </summary>
	[ObjectiveCClass("npruntime_Definitions", IsNative = true)]
	public class npruntime_Definitions : NSObject
	{
		/// <summary>
		/// Carries IsNative, binding to the native class of the same name; it declares only
		/// constructors.
		/// </summary>
		public static readonly Class npruntime_DefinitionsClass = Class.Get (typeof(npruntime_Definitions));
		
		#region Constructors
		/// <summary>
		/// Constructor for C#.
		/// </summary>
		public npruntime_Definitions () {}
		
		/// <summary>
		/// Constructor for C#.
		/// </summary>
		public npruntime_Definitions(nint value) : base(value) {}
		
		/// <summary>
		/// Constructor for C#.
		/// </summary>
		protected npruntime_Definitions(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}
		#endregion
	}
}

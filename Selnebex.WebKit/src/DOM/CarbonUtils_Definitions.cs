using System;

using Selnebex;
using Selnebex.Foundation;

namespace Selnebex.WebKit.DOM
{
	/// <summary>
	/// Mirrors the Objective-C CarbonUtils_Definitions.
	/// </summary>
	/// <remarks><para>
	/// Header Files Declaring Interface: WebKit/DOM/CarbonUtils_EventConstants.h
	/// </para>
	/// </remarks>
	[ObjectiveCClass("CarbonUtils_Definitions", IsNative=true)]
	public class CarbonUtils_Definitions : NSObject
	{
		/// <summary>
		/// Carries IsNative, so the type binds to the native class by the name given in the
		/// attribute.
		/// </summary>
		public static readonly Class CarbonUtils_DefinitionsClass = Class.Get (typeof(CarbonUtils_Definitions));
		
		#region Constructors
		/// <summary>
		/// Constructor for C#.
		/// </summary>
		public CarbonUtils_Definitions () {}
		
		/// <summary>
		/// Constructor for C#.
		/// </summary>
		public CarbonUtils_Definitions(nint value) : base(value) {}
		
		/// <summary>
		/// Constructor for C#.
		/// </summary>
		protected CarbonUtils_Definitions(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}
		#endregion
	}
}

using System;

using Selnebex;
using Selnebex.Foundation;
using Selnebex.AppKit;
using Selnebex.ApplicationServices;

namespace Selnebex.WebKit
{
	/// <summary>
	/// Mirrors the Objective-C WKWindowFeatures.
	/// </summary>
	/// <remarks> <para>
	/// Header Files Declaring Interface: WebKit/WKWindowFeatures.h
	/// </para>
	/// </remarks>
	[ObjectiveCClass()]
	public class WKWindowFeatures : NSObject
	{
		/// <summary>
		/// Resolved once when the type is first used.
		/// </summary>
		public static readonly Class WKWindowFeaturesClass = Class.Get(typeof(WKWindowFeatures));
		#region Constructors
		/// <summary>
		/// Constructor for C#.
		/// </summary>
		public WKWindowFeatures() {}

		/// <summary>
		/// Constructor for C#.
		/// </summary>
		public WKWindowFeatures(nint nativePointer) : base(nativePointer) {}

		/// <summary>
		/// Constructor for C#.
		/// </summary>
		public WKWindowFeatures(NSCoder decoder) : base("initWithCoder:", decoder) {}
		#endregion
		#region Instance properties
		/// <summary>
		/// Wraps the property: allowsResizing.
		/// </summary>
		public NSNumber AllowsResizing
		{
			// Each property is an NSNumber rather than a value type, so null can mean the page did
			// not specify that feature.
			get {
				return this.SendMessage<NSNumber>("allowsResizing");
			}
		}

		/// <summary>
		/// Wraps the property: height.
		/// </summary>
		public NSNumber Height
		{
			get {
				return this.SendMessage<NSNumber>("height");
			}
		}

		/// <summary>
		/// Wraps the property: width.
		/// </summary>
		public NSNumber Width
		{
			get {
				return this.SendMessage<NSNumber>("width");
			}
		}

		/// <summary>
		/// Wraps the property: x.
		/// </summary>
		public NSNumber X
		{
			get {
				return this.SendMessage<NSNumber>("x");
			}
		}

		/// <summary>
		/// Wraps the property: y.
		/// </summary>
		public NSNumber Y
		{
			get {
				return this.SendMessage<NSNumber>("y");
			}
		}

		/// <summary>
		/// Wraps the property: menuBarVisibility.
		/// </summary>
		public NSNumber MenuBarVisibility
		{
			get {
				return this.SendMessage<NSNumber>("menuBarVisibility");
			}
		}

		/// <summary>
		/// Wraps the property: statusBarVisibility.
		/// </summary>
		public NSNumber StatusBarVisibility
		{
			get {
				return this.SendMessage<NSNumber>("statusBarVisibility");
			}
		}

		/// <summary>
		/// Wraps the property: toolbarsVisibility.
		/// </summary>
		public NSNumber ToolbarsVisibility
		{
			get {
				return this.SendMessage<NSNumber>("toolbarsVisibility");
			}
		}
		#endregion
	}

	/// <summary>
	/// Extension methods for the WKWindowsFeatures class.
	/// </summary>
	public static class WKWindowFeatures_Extensions
	{
		/// <summary>
		/// Gets the NSSize based on the window properties.
		/// Return <code>zero</code> if windowFeatures is null or no size is stored.
		/// </summary>
		/// <param name="windowFeatures">Original window features</param>
		/// <returns>NSSize once converted.</returns>
		public static NSSize GetSize(this WKWindowFeatures windowFeatures)
		{
			// Width and height are each read twice, so each property costs two native messages.
			if (windowFeatures == null || 
				windowFeatures.Width == null ||
				windowFeatures.Height == null) {
				// Size is all or nothing: if either dimension is missing the result is zero, never
				// a partial size.
				return NSSize.NSZeroSize;
			}
			var width = windowFeatures.Width.FloatValue;
			var height = windowFeatures.Height.FloatValue;
			// The single-precision values are widened to CGFloat, so a width of 800 and a height
			// of 600 give an NSSize of 800 by 600.
			return NSSize.NSMakeSize((CGFloat) width, (CGFloat) height);
		}
	}
}

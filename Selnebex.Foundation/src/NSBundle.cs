/*
 * Wraps a native bundle so code can reach the running application's bundle, its resource folder,
 * its info dictionary values and the paths of its resource files. MainBundle messages the class
 * object. The other members message the instance and hand the native results back as NSString or
 * Id wrappers.
 */
using System;
using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSBundle
	/// </summary>
	[ObjectiveCClass("NSBundle", IsNative = true)]
	public class NSBundle : NSObject
	{
		public static readonly Class NSBundleClass = Class.Get(typeof(NSBundle));

		#region Constructors

		public NSBundle() : base()
		{
		}

		public NSBundle(IntPtr value) : base(value)
		{
		}

		protected NSBundle(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion

		#region Class properties

		/// <summary>
		/// The bundle of the running application.
		/// </summary>
		public static NSBundle MainBundle
		{
			get
			{
				return NSBundleClass.SendMessage<NSBundle>("mainBundle");
			}
		}

		#endregion

		#region Instance properties

		/// <summary>
		/// The folder of the bundle's resources.
		/// </summary>
		public NSString ResourcePath
		{
			get
			{
				return this.SendMessage<NSString>("resourcePath");
			}
		}

		#endregion

		#region Instance methods

		/// <summary>
		/// The result is an untyped Id; callers cast it to the wrapper that matches the stored
		/// value.
		/// </summary>
		public Id ObjectForInfoDictionaryKey(NSString key)
		{
			return this.SendMessage<Id>("objectForInfoDictionaryKey:", key);
		}

		/// <summary>
		/// The three strings go in the selector's order: resource name, file extension, then the
		/// subfolder.
		/// </summary>
		public NSString PathForResourceOfTypeInDirectory(NSString name, NSString extension, NSString subpath)
		{
			return this.SendMessage<NSString>("pathForResource:ofType:inDirectory:", name, extension, subpath);
		}

		#endregion
	}
}

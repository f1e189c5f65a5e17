/*
 * Extends the dictionary wrapper with a factory for an empty mutable dictionary and with a setter.
 * Lookups still use the NSDictionary members, which read the same native object.
 */
using System;
using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSMutableDictionary
	/// </summary>
	[ObjectiveCClass("NSMutableDictionary", IsNative = true)]
	public class NSMutableDictionary : NSDictionary
	{
		public static readonly Class NSMutableDictionaryClass = Class.Get(typeof(NSMutableDictionary));

		#region Constructors

		public NSMutableDictionary() : base()
		{
		}

		public NSMutableDictionary(IntPtr value) : base(value)
		{
		}

		protected NSMutableDictionary(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion

		#region Class properties

		/// <summary>
		/// Each read sends a new class message, so every access returns a different empty
		/// dictionary.
		/// </summary>
		public static NSMutableDictionary Dictionary
		{
			get
			{
				return NSMutableDictionaryClass.SendMessage<NSMutableDictionary>("dictionary");
			}
		}

		#endregion

		#region Instance methods

		/// <summary>
		/// The value comes first and the key second, as in the selector; a key that is already
		/// present gets its value replaced.
		/// </summary>
		public void SetObjectForKey(Id anObject, Id aKey)
		{
			this.SendMessage("setObject:forKey:", anObject, aKey);
		}

		#endregion
	}
}

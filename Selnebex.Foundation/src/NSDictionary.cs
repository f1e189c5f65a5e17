/*
 * Wraps a native dictionary for lookups. The indexer and both ObjectForKey forms send the same
 * objectForKey: message and differ only in the type the result is read as.
 */
using System;
using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSDictionary
	/// </summary>
	[ObjectiveCClass("NSDictionary", IsNative = true)]
	public class NSDictionary : NSObject
	{
		public static readonly Class NSDictionaryClass = Class.Get(typeof(NSDictionary));

		#region Constructors

		public NSDictionary() : base()
		{
		}

		public NSDictionary(IntPtr value) : base(value)
		{
		}

		protected NSDictionary(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion

		#region Instance properties

		public NSUInteger Count
		{
			get
			{
				return this.SendMessage<NSUInteger>("count");
			}
		}

		/// <summary>
		/// Read-only; values are stored through NSMutableDictionary.SetObjectForKey.
		/// </summary>
		public Id this[Id aKey]
		{
			get
			{
				return this.ObjectForKey(aKey);
			}
		}

		#endregion

		#region Instance methods

		public Id ObjectForKey(Id aKey)
		{
			return this.SendMessage<Id>("objectForKey:", aKey);
		}

		/// <summary>
		/// T sets how SendMessage reads the reply, so it has to match the stored value's type;
		/// nothing here checks that.
		/// </summary>
		public T ObjectForKey<T>(Id aKey)
		{
			return this.SendMessage<T>("objectForKey:", aKey);
		}

		#endregion
	}
}

/*
 * Wraps the native NSUUID class so managed code can create, read, copy and archive UUIDs. Each
 * method and property sends one Objective-C selector through ObjectiveCRuntime.SendMessage.
 * Instance members send it to this object, and class members send it to NSUUIDClass. Constructors
 * hand their init selector and argument to the base class.
 */
using System;
using System.CodeDom.Compiler;

using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSUUID
	/// </summary>
	[ObjectiveCClass("NSUUID", IsNative = true)]
	public class LMNSUUID : NSObject, INSCoding, INSCopying
	{
		/// <summary>
		/// Resolved once from this type's class attribute; UUID and SupportsSecureCoding send their
		/// messages to it.
		/// </summary>
		public static readonly Class NSUUIDClass = Class.Get(typeof(LMNSUUID));

		public virtual void GetUUIDBytes(UUID uuid)
		{
			ObjectiveCRuntime.SendMessage(this, "getUUIDBytes:", uuid);
		}

		public virtual Id InitWithUUIDBytes(UUID bytes)
		{
			return ObjectiveCRuntime.SendMessage<Id>(this, "initWithUUIDBytes:", bytes);
		}

		public virtual Id InitWithUUIDString(NSString @string)
		{
			return ObjectiveCRuntime.SendMessage<Id>(this, "initWithUUIDString:", @string);
		}

		/// <summary>
		/// Sent to the class, not an instance, so each read returns a newly created NSUUID.
		/// </summary>
		public static LMNSUUID UUID => ObjectiveCRuntime.SendMessage<LMNSUUID>(NSUUIDClass, "UUID");

		public virtual NSString UUIDString => ObjectiveCRuntime.SendMessage<NSString>(this, "UUIDString");

		#region Constructors

		/// <summary>
		/// Passes the selector to the base constructor, unlike InitWithUUIDBytes, which messages an
		/// existing object.
		/// </summary>
		public LMNSUUID(UUID bytes) : base("initWithUUIDBytes:", bytes)
		{
		}

		public LMNSUUID(NSString @string) : base("initWithUUIDString:", @string)
		{
		}

		public LMNSUUID(NSCoder decoder) : base("initWithCoder:", decoder)
		{
		}

		public LMNSUUID() : base()
		{
		}

		public LMNSUUID(IntPtr value) : base(value)
		{
		}

		protected LMNSUUID(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion

		#region Instance methods 

		public virtual void EncodeWithCoder(NSCoder encoder)
		{
			ObjectiveCRuntime.SendMessage(this, "encodeWithCoder:", encoder);
		}

		public virtual Id InitWithCoder(NSCoder decoder)
		{
			return ObjectiveCRuntime.SendMessage<Id>(this, "initWithCoder:", decoder);
		}

		public virtual Id CopyWithZone(IntPtr zone)
		{
			return ObjectiveCRuntime.SendMessage<Id>(this, "copyWithZone:", zone);
		}

		#endregion

		#region Class methods 

		public static bool SupportsSecureCoding => ObjectiveCRuntime.SendMessage<bool>(NSUUIDClass, "supportsSecureCoding");

		#endregion
	}
}

/*
 * Moves bytes between managed arrays and native data objects. The byte-array constructor copies
 * bytes into a new native object. GetBuffer copies them back out, using Length for the size and
 * the native bytes pointer as the source.
 */
using System;
using System.Runtime.InteropServices;
using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSData
	/// </summary>
	[ObjectiveCClass("NSData", IsNative = true)]
	public class NSData : NSObject
	{
		public static readonly Class NSDataClass = Class.Get(typeof(NSData));

		#region Constructors

		public NSData() : base()
		{
		}

		public NSData(IntPtr value) : base(value)
		{
		}

		protected NSData(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		/// <summary>
		/// A native copy of the first length bytes.
		/// </summary>
		public NSData(byte[] bytes, NSUInteger length) : base(IntPtr.Zero)
		{
			// Pinned so the garbage collector cannot move the array while native code reads from
			// its address.
			GCHandle pinned = GCHandle.Alloc(bytes, GCHandleType.Pinned);
			try
			{
				// The base constructor got a zero pointer, so allocation happens here, from the
				// runtime type's class; a subclass therefore allocates its own class.
				NativePointer = Class.Get(GetType()).SendMessage<IntPtr>("alloc");
				// init may return a different object than alloc did, so its result replaces the
				// stored pointer.
				NativePointer = SendMessage<IntPtr>("initWithBytes:length:", pinned.AddrOfPinnedObject(), length);
			}
			finally
			{
				// The array is unpinned whether or not the messages succeed.
				pinned.Free();
			}
		}

		#endregion

		#region Instance methods

		/// <summary>
		/// A managed copy of the bytes.
		/// </summary>
		public byte[] GetBuffer()
		{
			// An empty data object gives an empty array, and the copy then moves zero bytes.
			byte[] buffer = new byte[(int)this.Length.Value];
			Marshal.Copy(this.SendMessage<IntPtr>("bytes"), buffer, 0, buffer.Length);
			return buffer;
		}

		#endregion

		#region Instance properties

		public NSUInteger Length
		{
			get
			{
				return this.SendMessage<NSUInteger>("length");
			}
		}

		#endregion
	}
}

/*
 * Reads thread facts from Objective-C: the class handle answers currentThread with a wrapper of
 * the calling thread, and IsMainThread asks that instance whether it is the main thread.
 */
using System;
using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSThread
	/// </summary>
	[ObjectiveCClass("NSThread", IsNative = true)]
	public class NSThread : NSObject
	{
		public static readonly Class NSThreadClass = Class.Get(typeof(NSThread));

		#region Constructors

		public NSThread() : base()
		{
		}

		public NSThread(IntPtr value) : base(value)
		{
		}

		protected NSThread(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		#endregion

		#region Class properties

		public static NSThread CurrentThread
		{
			get
			{
				// The message is sent on each read, so the result is the thread running the
				// getter, not one fixed when the class loaded.
				return NSThreadClass.SendMessage<NSThread>("currentThread");
			}
		}

		#endregion

		#region Instance properties

		public bool IsMainThread
		{
			get
			{
				return this.SendMessage<bool>("isMainThread");
			}
		}

		#endregion
	}
}

using System;

using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSObject, the root of the managed classes.
	/// </summary>
	[ObjectiveCClass("NSObject", IsNative = true)]
	public class NSObject : Id
	{
		public static readonly Class NSObjectClass = Class.Get(typeof(NSObject));

		#region Constructors

		/// <summary>
		/// Allocates and initializes an object of the class this type binds to. The wrapper is mapped
		/// to the allocated object before init, so an exported init finds it.
		/// </summary>
		public NSObject()
		{
			NativePointer = Class.Get(GetType()).SendMessage<IntPtr>("alloc");
			NativePointer = SendMessage<IntPtr>("init");
		}

		public NSObject(IntPtr value) : base(value)
		{
		}

		/// <summary>
		/// Allocates an object and initializes it with the given init selector and arguments.
		/// </summary>
		protected NSObject(string selector, object firstParameter, params object[] otherParameters)
		{
			NativePointer = Class.Get(GetType()).SendMessage<IntPtr>("alloc");
			NativePointer = SendMessage<IntPtr>(selector, [firstParameter, .. otherParameters]);
		}

		#endregion

		#region Instance methods

		public virtual Id Init()
		{
			return this.SendMessage<Id>("init");
		}

		/// <summary>
		/// Exported as dealloc by managed classes that override it; they end with a dealloc sent to the
		/// superclass.
		/// </summary>
		public virtual void Dealloc()
		{
			this.SendMessage("dealloc");
		}

		public virtual bool RespondsToSelector(IntPtr aSelector)
		{
			return this.SendMessage<bool>("respondsToSelector:", aSelector);
		}

		public bool RespondsToSelector(string aSelector)
		{
			return this.RespondsToSelector(ObjectiveCRuntime.Selector(aSelector));
		}

		public bool IsEqual(Id anObject)
		{
			return this.SendMessage<bool>("isEqual:", anObject);
		}

		/// <summary>
		/// Sends the selector with the argument on the main thread's run loop; with wait set, returns
		/// once it has run.
		/// </summary>
		public void PerformSelectorOnMainThreadWithObjectWaitUntilDone(IntPtr aSelector, Id anObject, bool wait)
		{
			this.SendMessage("performSelectorOnMainThread:withObject:waitUntilDone:", aSelector, anObject, wait);
		}

		public T Copy<T>()
		{
			return this.SendMessage<T>("copy");
		}

		public T ValueForKey<T>(NSString key)
		{
			return this.SendMessage<T>("valueForKey:", key);
		}

		public void SetValueForKey(object value, NSString key)
		{
			this.SendMessage("setValue:forKey:", value, key);
		}

		/// <summary>
		/// Reads an instance variable through key-value coding, which reaches the ivar when the class
		/// has no accessor of that name.
		/// </summary>
		public T GetInstanceVariable<T>(string name)
		{
			return this.ValueForKey<T>(name);
		}

		public void SetInstanceVariable(string name, object value)
		{
			this.SetValueForKey(value, name);
		}

		#endregion

		#region Instance properties

		public virtual NSString Description
		{
			get
			{
				return this.SendMessage<NSString>("description");
			}
		}

		#endregion
	}
}

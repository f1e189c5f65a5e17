using Selnebex.Native.Implementations;
using Messaging = Selnebex.Native.ICalls.Runtime.Messaging;

namespace Selnebex;

/// <summary>
/// An Objective-C object: sends messages to the native object it wraps. Setting the pointer maps the
/// wrapper to it, so native code handing the object back finds this wrapper.
/// </summary>
public class Id : IManagedWrapper
{
    private IntPtr _nativePointer;

    protected Id()
    {
    }

    public Id(IntPtr nativePointer)
    {
        NativePointer = nativePointer;
    }

    public IntPtr NativePointer
    {
        get => _nativePointer;
        set
        {
            // A pointer replaced by another (an init returning a different object) no longer maps here.
            if (_nativePointer != IntPtr.Zero && _nativePointer != value && Cache.LookupInstance(_nativePointer) == this)
            {
                Cache.RemoveInstance(_nativePointer);
            }

            _nativePointer = value;
            if (value != IntPtr.Zero)
            {
                Cache.MapInstance(value, this);
            }
        }
    }

    public void SendMessage(string selector, params object[] parameters)
    {
        Messaging.Call(typeof(void), NativePointer, selector, parameters);
    }

    public TReturnType SendMessage<TReturnType>(string selector, params object[] parameters)
    {
        return (TReturnType)NativeEntryPoint.Coerce(Messaging.Call(typeof(TReturnType), NativePointer, selector, parameters), typeof(TReturnType));
    }

    /// <summary>
    /// Sends the message to the implementation of the superclass of the given class.
    /// </summary>
    public void SendMessageSuper(Class cls, string selector, params object[] parameters)
    {
        Messaging.CallSuper(typeof(void), NativePointer, cls.NativePointer, selector, parameters);
    }

    public TReturnType SendMessageSuper<TReturnType>(Class cls, string selector, params object[] parameters)
    {
        return (TReturnType)NativeEntryPoint.Coerce(Messaging.CallSuper(typeof(TReturnType), NativePointer, cls.NativePointer, selector, parameters), typeof(TReturnType));
    }

    public T Retain<T>()
    {
        SendMessage("retain");
        return CastTo<T>();
    }

    public void Release()
    {
        SendMessage("release");
    }

    public Id Autorelease()
    {
        SendMessage("autorelease");
        return this;
    }

    public T Autorelease<T>()
    {
        SendMessage("autorelease");
        return CastTo<T>();
    }

    /// <summary>
    /// A wrapper of the given type for the same object; the cached wrapper when it already has that type.
    /// </summary>
    public TTarget CastTo<TTarget>()
    {
        if (this is TTarget target)
        {
            return target;
        }

        return (TTarget)ObjectiveCRuntime.GetInstanceInternal(typeof(TTarget), NativePointer, ObjectiveCRuntime.RetrievalMode.Override);
    }

    /// <summary>
    /// Like CastTo, but null when the object is not of the target's class.
    /// </summary>
    public T SafeCastTo<T>()
    {
        if (this is T target)
        {
            return target;
        }

        return (T)ObjectiveCRuntime.GetInstanceInternal(typeof(T), NativePointer, ObjectiveCRuntime.RetrievalMode.FailSafe);
    }
}

/*
 * Sends Objective-C messages from managed code. Both paths register the selector and look up a
 * call description cached by return type, selector and parameters. On a miss they find the method,
 * prepare the description and cache it before invoking. CallVarSuper instead sends to an
 * objc_super built on the stack, so lookup starts at the superclass of cls.
 */
using System;
using Selnebex.Native.Implementations;

namespace Selnebex.Native.ICalls.Runtime;

internal static class Messaging
{
    internal static object? CallVar(Type returnType, nint receiver, string selectorName, object?[] parameters, int fixedNumberOfParameters)
    {
        var selector = NativeMethods.sel_registerName(selectorName);
        var callDesc = Cache.LookupCall(returnType, selector, parameters);
        if (!callDesc.HasValue)
        {
            var cls = NativeMethods.object_getClass(receiver);
            // The instance method is searched first, and the class method on the same class only
            // when that search finds nothing.
            var method = NativeMethods.class_getInstanceMethod(cls, selector);
            if (method == IntPtr.Zero)
            {
                method = NativeMethods.class_getClassMethod(cls, selector);
            }
            callDesc = Implementations.Messaging.PrepareCall(returnType, method, parameters, fixedNumberOfParameters);
            Cache.MapCall(returnType, selector, parameters, callDesc.Value);
        }
        return Implementations.Messaging.InvokeCall(callDesc.Value, receiver, selector, parameters, false);
    }

    internal unsafe static object? CallVarSuper(Type returnType, nint receiver, nint cls, string selectorName, object?[] parameters, int fixedNumberOfParameters)
    {
        objc_super super;
        super.receiver = receiver;
        super.super_class = NativeMethods.class_getSuperclass(cls);

        var selector = NativeMethods.sel_registerName(selectorName);
        var callDesc = Cache.LookupCall(returnType, selector, parameters);
        if (!callDesc.HasValue)
        {
            var superCls = super.super_class;
            var method = NativeMethods.class_getInstanceMethod(superCls, selector);
            if (method == IntPtr.Zero)
            {
                method = NativeMethods.class_getClassMethod(superCls, selector);
            }
            callDesc = Implementations.Messaging.PrepareCall(returnType, method, parameters, fixedNumberOfParameters);
            Cache.MapCall(returnType, selector, parameters, callDesc.Value);
        }
        // The objc_super lives on this method's stack, so its address is valid only until the
        // method returns and the invocation must finish before then.
        return Implementations.Messaging.InvokeCall(callDesc.Value, (nint)(&super), selector, parameters, true);
    }

    internal static object? Call(Type returnType, nint receiver, string selectorName, object?[] parameters)
    {
        // -1 is passed through as the fixed-parameter count and reaches PrepareCall only on a
        // cache miss.
        return CallVar(returnType, receiver, selectorName, parameters, -1);
    }

    internal static object? CallSuper(Type returnType, nint receiver, nint cls, string selectorName, object?[] parameters)
    {
        return CallVarSuper(returnType, receiver, cls, selectorName, parameters, -1);
    }
}

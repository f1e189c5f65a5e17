using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using Selnebex.Native.ICalls.Runtime;
using Selnebex.Native.LibFfi;

namespace Selnebex.Native.Implementations;

internal static class Lifecycle
{
    private static readonly ConcurrentDictionary<nint, nint> _implementations = new();
    /// <summary>
    /// The selector is registered on first use and then reused.
    /// </summary>
    private static readonly Lazy<nint> DeallocSelector = new(() => NativeMethods.sel_registerName("dealloc"));
    
    // Preserve native dealloc methods of OS_object subclasses (which are
    // continuation struct-based, incompatible with the managed delegate
    // trampoline) before IL rewriting replaces it in NSObject.
    private static void PreserveNativeOsObjectDealloc(nint nsObjectClass, nint deallocSelector)
    {
        // If the class is absent, nothing is preserved.
        var osObjectClass = NativeMethods.objc_lookUpClass("OS_object");
        if (osObjectClass == IntPtr.Zero)
        {
            return;
        }

        // Only preserve if OS_object is a subclass of NSObject
        var osObjectSuper = NativeMethods.class_getSuperclass(osObjectClass);
        if (osObjectSuper != nsObjectClass)
        {
            return;
        }
        
        // Reads NSObject's current dealloc implementation and adds it directly on OS_object. This
        // must run before NSObject's dealloc is replaced, or the replacement would be copied
        // instead. class_addMethod leaves an existing OS_object dealloc untouched.
        var osDeallocMethod = NativeMethods.class_getInstanceMethod(nsObjectClass, deallocSelector);
        var osDeallocImp = NativeMethods.method_getImplementation(osDeallocMethod);
        // Use "v@:" encoding (void return)
        NativeMethods.class_addMethod(osObjectClass, deallocSelector, osDeallocImp, "v@:");
    }

    /// <summary>
    /// Gives the class DeallocInterceptor as dealloc and keeps the implementation it had (its
    /// own exported managed dealloc, or the inherited one) in _implementations.
    /// </summary>
    internal static unsafe void InterceptDeallocFor(nint cls, string name)
    {
        var deallocSelector = DeallocSelector.Value;
        if (name == "NSObject")
        {
            PreserveNativeOsObjectDealloc(cls, deallocSelector);
        }

        var method = NativeMethods.class_getInstanceMethod(cls, deallocSelector);
        _implementations[cls] = NativeMethods.method_getImplementation(method);
        // Added when inherited; replaced in place only when the class has a dealloc of its own, since
        // the GNU runtime's class_replaceMethod would change the inherited method of the superclass.
        var interceptor = (nint)(delegate* unmanaged<nint, nint, void>)&DeallocInterceptor;
        if (!NativeMethods.class_addMethod(cls, deallocSelector, interceptor, "v@:"))
        {
            NativeMethods.method_setImplementation(method, interceptor);
        }
    }

    /// <summary>
    /// Runs the kept dealloc of the nearest intercepted class of the object, then drops its wrapper
    /// from the cache so the garbage collector can take it.
    /// </summary>
    [UnmanagedCallersOnly]
    private static unsafe void DeallocInterceptor(nint self, nint selector)
    {
        var cls = NativeMethods.object_getClass(self);
        nint implementation;
        // A managed class under another managed class kept the interceptor it inherited: the dealloc
        // to run is the one kept for its superclass.
        while (!_implementations.TryGetValue(cls, out implementation) || implementation == (nint)(delegate* unmanaged<nint, nint, void>)&DeallocInterceptor)
        {
            cls = NativeMethods.class_getSuperclass(cls);
        }

        ((delegate* unmanaged<nint, nint, void>)implementation)(self, selector);
        Cache.RemoveInstance(self);
    }
}

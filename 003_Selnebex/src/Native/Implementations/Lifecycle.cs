using System.Collections.Concurrent;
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
}

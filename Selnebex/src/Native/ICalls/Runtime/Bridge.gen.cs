/*
 * Defines new Objective-C classes at runtime and attaches methods to them. CreateClass turns each
 * managed ivar type into a marshal descriptor, allocates the class pair, adds every ivar,
 * registers the pair and wraps the result as a managed Class. AddMethods then installs
 * implementations on a class or its metaclass. InterceptDeallocFor passes a class's pointer and
 * name to the lifecycle code.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using Selnebex.Native.Implementations;

namespace Selnebex.Native.ICalls.Runtime;

internal static class Bridge
{
    internal static void AddMethods(IntPtr target, bool meta, string[] methodNames, IntPtr[] methodImplementations, string[] methodEncodings)
    {
        // When meta is true, object_getClass on a class pointer gives its metaclass, so the
        // methods become class methods; otherwise they become instance methods of target itself.
        var cls = meta ? NativeMethods.object_getClass(target) : target;

        // The three arrays are parallel and the loop is bounded by methodImplementations, so a
        // shorter names or encodings array throws IndexOutOfRangeException.
        for (var i = 0; i < methodImplementations.Length; i++)
        {
            var methodImpl = methodImplementations[i];
            var methodName = methodNames[i];
            var methodEncoding = methodEncodings[i];

            var classNameUtf8 = NativeMethods.class_getName(cls);
            var className = NativeMethods.PointerToStringAuto(classNameUtf8) ?? string.Empty;

            if (Logger.DebugEnabled)
            {
                Logger.Debug(LoggerDomains.GENERAL, $"Adding method to '{className ?? "N/A"}': '{methodName}' encoded by '{methodEncoding}'");
            }

            // class_addMethod refuses a selector that this class itself already implements. Any
            // refusal throws, and methods added earlier in the same call stay on the class.
            if (!NativeMethods.class_addMethod(cls, NativeMethods.sel_registerName(methodName), methodImpl, methodEncoding))
            {
                throw new Exception("Failed to add method to ObjC class");
            }
        }
    }

    /// <summary>
    ///     Create a class in the Objective-C runtime.
    /// </summary>
    /// <param name="className">Name of the class to create</param>
    /// <param name="superClassName">Name of the superclass of the class to create</param>
    /// <param name="ivarNames">List of the names of the instance variables to create</param>
    /// <param name="ivarTypes">List of the types of the instance variables to create</param>
    /// <returns>Newly created class</returns>
    internal static global::Selnebex.Class CreateClass(string className, string superClassName, string[] ivarNames, Type[] ivarTypes)
    {
        var superClass = NativeMethods.objc_getClass(superClassName);

        var ivarSizeSum = (nuint)0;
        var ivarDescriptors = new List<IVarDescriptor>(ivarTypes.Length);

        {
            var i = 0;
            foreach (var ivarType in ivarTypes)
            {
                var typeDescriptor = Implementations.Marshal.GetDescriptor(ivarType, null);

                // Alignment is used as a power-of-two exponent, as class_addIvar also expects, and
                // the running size is rounded up to it before each ivar's size is added. Example:
                // with a sum of 5 and alignment 3, the mask is 7, (5 + 7) & ~7 = 8, and an 8-byte
                // ivar then brings the sum to 16.
                var alignmentMask = ((nuint)1 << typeDescriptor.Alignment) - 1;
                ivarSizeSum = (ivarSizeSum + alignmentMask) & ~alignmentMask;
                ivarSizeSum += (nuint)typeDescriptor.Size;

                var ivarName = ivarNames[i];
                
                var descriptor = new IVarDescriptor(typeDescriptor, ivarName);
                ivarDescriptors.Add(descriptor);

                i++;
            }
        }

        if (Logger.DebugEnabled)
        {
            Logger.Debug(LoggerDomains.GENERAL, "Creating class-pair for '" + className + "'");
        }

        // The runtime accepts ivars only between objc_allocateClassPair and
        // objc_registerClassPair, so registration has to come after the ivar loop.
        var cls = NativeMethods.objc_allocateClassPair(superClass, className, ivarSizeSum);
        foreach (var (typeDescriptor, name) in ivarDescriptors)
        {
            if (Logger.DebugEnabled)
            {
                Logger.Debug(LoggerDomains.GENERAL, $"Add IVar '{name}' encoded with '{typeDescriptor.Encoding}'");
            }

            // The size and alignment passed here come from the same descriptor that fed the size
            // sum above.
            if (!NativeMethods.class_addIvar(cls, name, (nuint)typeDescriptor.Size, (byte)typeDescriptor.Alignment, typeDescriptor.Encoding))
            {
                throw new Exception("Failed to add IVar to ObjC class");
            }
        }

        NativeMethods.objc_registerClassPair(cls);

        // Goes through ICalls Class.GetIntPtr, which returns the cached wrapper for this pointer
        // when one exists and builds a new one otherwise.
        return Class.GetIntPtr(cls);
    }

    /// <summary>
    ///     Intercept the -(void)dealloc method so the C# Garbage Collector could run.
    /// </summary>
    internal static void InterceptDeallocFor(global::Selnebex.Class cls)
    {
        var name = cls.Name;

        if (Logger.DebugEnabled)
        {
            Logger.Debug(LoggerDomains.GENERAL, "Called ICalls.Runtime.Bridge.InterceptDeallocFor " + name);
        }

        Implementations.Lifecycle.InterceptDeallocFor(cls.NativePointer, name);
    }

    /// <summary>
    /// Pairs a type descriptor with its ivar name; it is deconstructed in the ivar loop.
    /// </summary>
    private record struct IVarDescriptor(SelnebexTypeDescriptor TypeDescriptor, string Name);
}

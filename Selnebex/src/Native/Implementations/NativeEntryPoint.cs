using System.Reflection;
using System.Runtime.InteropServices;
using Selnebex.Native.ICalls.Runtime;
using Selnebex.Native.LibFfi;

namespace Selnebex.Native.Implementations;

/// <summary>
/// A native function that runs a managed method: a libffi closure over a call interface built from the
/// method's type descriptors. Exported Objective-C methods receive self and _cmd first, blocks receive
/// the block; the other arguments are marshalled to managed values, and the result back.
/// </summary>
internal sealed unsafe class NativeEntryPoint
{
    private static readonly Lazy<nint> _closureAlloc = new(() => NativeLibrary.GetExport(Library.PointerToLibFFI.Value, "ffi_closure_alloc"));
    private static readonly Lazy<nint> _closureFree = new(() => NativeLibrary.GetExport(Library.PointerToLibFFI.Value, "ffi_closure_free"));
    private static readonly Lazy<nint> _prepClosureLoc = new(() => NativeLibrary.GetExport(Library.PointerToLibFFI.Value, "ffi_prep_closure_loc"));

    /// <summary>
    /// Room for the native ffi_closure (trampoline, cif, function, user data).
    /// </summary>
    private const int ClosureSize = 128;

    /// <summary>
    /// Entry points of exported methods live as long as the process, since the classes keep them.
    /// </summary>
    private static readonly List<NativeEntryPoint> _methods = new();

    private readonly MethodInfo _method;
    private readonly Type _wrapperType;
    private readonly Delegate _target;
    private readonly int _hiddenCount;
    private readonly SelnebexTypeDescriptor _returnDescriptor;
    private readonly SelnebexTypeDescriptor[] _parameterDescriptors;
    private readonly Type[] _parameterTypes;
    private readonly CallInterface _cif;
    private readonly nint _closure;
    private readonly GCHandle _handle;

    private NativeEntryPoint(MethodInfo method, Type wrapperType, Delegate target, int hiddenCount)
    {
        _method = method;
        _wrapperType = wrapperType;
        _target = target;
        _hiddenCount = hiddenCount;
        _returnDescriptor = Marshal.GetDescriptor(method.ReturnType, null);
        _parameterTypes = method.GetParameters().Select(p => p.ParameterType).ToArray();
        _parameterDescriptors = _parameterTypes.Select(t => Marshal.GetDescriptor(t, null)).ToArray();

        var argumentTypes = new FfiType[hiddenCount + _parameterDescriptors.Length];
        for (var i = 0; i < argumentTypes.Length; i++)
        {
            argumentTypes[i] = i < hiddenCount ? FfiType.Pointer : _parameterDescriptors[i - hiddenCount].ForeignType;
        }

        _cif = new CallInterface(Abi.Default, _returnDescriptor.ForeignType, argumentTypes);
        Encoding = _returnDescriptor.Encoding + (hiddenCount == 2 ? "@:" : "@?") + string.Concat(_parameterDescriptors.Select(d => d.Encoding));

        _handle = GCHandle.Alloc(this, GCHandleType.Weak);
        nint code;
        _closure = ((delegate* unmanaged<nuint, nint*, nint>)_closureAlloc.Value)(ClosureSize, &code);
        var prepare = (delegate* unmanaged<nint, nint, delegate* unmanaged<nint, void*, nint*, nint, void>, nint, nint, Status>)_prepClosureLoc.Value;
        var status = prepare(_closure, _cif.NativePointer, &Handle, GCHandle.ToIntPtr(_handle), code);
        if (status != Status.Ok)
        {
            throw new StatusException(status, "Failed to prepare the closure for " + method.Name);
        }

        Pointer = code;
    }

    ~NativeEntryPoint()
    {
        ((delegate* unmanaged<nint, void>)_closureFree.Value)(_closure);
        _handle.Free();
    }

    /// <summary>
    /// The executable address to hand to native code.
    /// </summary>
    internal nint Pointer { get; }

    /// <summary>
    /// The Objective-C type encoding of the signature.
    /// </summary>
    internal string Encoding { get; }

    /// <summary>
    /// Adds the [ObjectiveCMessage] methods the type declares to the class: instance methods to the
    /// class, static ones to its metaclass.
    /// </summary>
    internal static void AddMethods(global::Selnebex.Class cls, Type type)
    {
        foreach (var meta in new[] { false, true })
        {
            var names = new List<string>();
            var implementations = new List<nint>();
            var encodings = new List<string>();
            var flags = BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | (meta ? BindingFlags.Static : BindingFlags.Instance);
            foreach (var method in type.GetMethods(flags))
            {
                var attribute = method.GetCustomAttribute<ObjectiveCMessageAttribute>(false);
                if (attribute is null)
                {
                    continue;
                }

                var entryPoint = new NativeEntryPoint(method, type, null, 2);
                lock (_methods)
                {
                    _methods.Add(entryPoint);
                }

                names.Add(attribute.Selector);
                implementations.Add(entryPoint.Pointer);
                encodings.Add(entryPoint.Encoding);
            }

            if (names.Count > 0)
            {
                Bridge.AddMethods(cls.NativePointer, meta, names.ToArray(), implementations.ToArray(), encodings.ToArray());
            }
        }
    }

    /// <summary>
    /// The invoke function of a block calling the delegate; the block keeps the entry point alive.
    /// </summary>
    internal static NativeEntryPoint ForBlock(Delegate target)
    {
        return new NativeEntryPoint(target.GetType().GetMethod("Invoke"), null, target, 1);
    }

    /// <summary>
    /// Gives a marshalled value the exact managed type: enums travel as their underlying integer.
    /// </summary>
    internal static object Coerce(object value, Type type)
    {
        if (value is null || type.IsInstanceOfType(value))
        {
            return value;
        }

        return type.IsEnum ? Enum.ToObject(type, value) : value;
    }

    [UnmanagedCallersOnly]
    private static void Handle(nint cif, void* result, nint* arguments, nint userData)
    {
        var entryPoint = (NativeEntryPoint)GCHandle.FromIntPtr(userData).Target;
        entryPoint?.Call(result, arguments);
    }

    private void Call(void* result, nint* arguments)
    {
        try
        {
            var values = new object[_parameterDescriptors.Length];
            for (var i = 0; i < values.Length; i++)
            {
                values[i] = Coerce(FromNative(_parameterDescriptors[i], arguments[_hiddenCount + i]), _parameterTypes[i]);
            }

            object returnValue;
            if (_target is not null)
            {
                returnValue = _target.DynamicInvoke(values);
            }
            else
            {
                var self = _method.IsStatic ? null : ObjectiveCRuntime.GetInstanceInternal(_wrapperType, *(nint*)arguments[0], global::Selnebex.ObjectiveCRuntime.RetrievalMode.Strict);
                returnValue = _method.Invoke(self, values);
            }

            if (_method.ReturnType != typeof(void))
            {
                ToNative(_returnDescriptor, returnValue, (nint)result);
            }
        }
        catch (Exception e)
        {
            // An exception cannot unwind through the native frames that called in.
            Logger.Error(LoggerDomains.MESSAGING, $"Exception in {_method.DeclaringType?.Name}.{_method.Name}: {e}");
        }
    }

    private static object FromNative(SelnebexTypeDescriptor descriptor, nint pointer)
    {
        var value = descriptor.MarshalFromNative is not null
            ? descriptor.MarshalFromNative(descriptor, *(nint*)pointer)
            : NativeMethods.PointerToStructure(pointer, descriptor.Type);
        return descriptor.ConvertToManaged is not null ? descriptor.ConvertToManaged(value) : value;
    }

    /// <summary>
    /// Integer results narrower than a register are written widened, as libffi expects of closures.
    /// </summary>
    private static void ToNative(SelnebexTypeDescriptor descriptor, object value, nint pointer)
    {
        if (descriptor.ConvertFromManaged is not null)
        {
            value = descriptor.ConvertFromManaged(value);
        }

        if (descriptor.MarshalToNative is not null)
        {
            value = descriptor.MarshalToNative(descriptor, value);
        }

        if (value is Enum)
        {
            value = Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()));
        }

        switch (value)
        {
            case bool v: *(ulong*)pointer = v ? 1UL : 0UL; break;
            case byte or ushort or char or uint: *(ulong*)pointer = Convert.ToUInt64(value); break;
            case sbyte or short or int: *(long*)pointer = Convert.ToInt64(value); break;
            default: NativeMethods.ValueToPointer(value, pointer); break;
        }
    }
}

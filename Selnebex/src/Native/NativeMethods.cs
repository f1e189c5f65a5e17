using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Selnebex.Native;

/// <summary>
/// Calls into the Objective-C runtime and the C library. On macOS the runtime is /usr/lib/libobjc.dylib;
/// on Linux it is the GNU runtime, reached through the trampoline library libgsshim.so (stubs/gsshim),
/// which adds the objc_msgSend family and object_getClass and loads GNUstep Base and GUI with it.
/// </summary>
internal static unsafe class NativeMethods
{
    private const string LIBOBJC = "objc";

    private const string LIBOBJC_MACOS = "/usr/lib/libobjc.dylib";

    private const string LIBOBJC_LINUX = "libgsshim.so";

    /// <summary>
    /// Frameworks that have a counterpart on Linux: GNUstep Base and GUI.
    /// </summary>
    private static readonly Dictionary<string, string> _linuxFrameworks = new()
    {
        ["Foundation"] = "libgnustep-base.so.1.28",
        ["AppKit"] = "libgnustep-gui.so.0.29",
    };

    /// <summary>
    /// Frameworks GNUstep lacks, for which a managed assembly of the same name stands in on Linux
    /// (stubs/): WebKit.
    /// </summary>
    private static readonly HashSet<string> _linuxStandIns = ["WebKit"];

    internal static readonly Lazy<nint> PointerToLibObjC = new(() => OperatingSystem.IsMacOS()
        ? NativeLibrary.Load(LIBOBJC_MACOS)
        : NativeLibrary.Load(LIBOBJC_LINUX, typeof(NativeMethods).Assembly, DllImportSearchPath.AssemblyDirectory));

    internal static readonly Lazy<nint> PointerToObjCMsgSend = new(() => NativeLibrary.GetExport(PointerToLibObjC.Value, "objc_msgSend"));

    internal static readonly Lazy<nint> PointerToObjCMsgSendFpret = new(() => NativeLibrary.GetExport(PointerToLibObjC.Value, "objc_msgSend_fpret"));

    internal static readonly Lazy<nint> PointerToObjCMsgSendStret = new(() => NativeLibrary.GetExport(PointerToLibObjC.Value, "objc_msgSend_stret"));

    internal static readonly Lazy<nint> PointerToObjCMsgSendSuper = new(() => NativeLibrary.GetExport(PointerToLibObjC.Value, "objc_msgSendSuper"));

    internal static readonly Lazy<nint> PointerToObjCMsgSendSuperStret = new(() => NativeLibrary.GetExport(PointerToLibObjC.Value, "objc_msgSendSuper_stret"));

    /// <summary>
    /// The isa of blocks made by the bridge: Apple's runtime names the class, GNUstep Base exports it
    /// as _NSConcreteStackBlock.
    /// </summary>
    internal static readonly Lazy<nint> PointerToStackBlockClass = new(() => OperatingSystem.IsMacOS()
        ? objc_lookUpClass("__NSStackBlock")
        : NativeLibrary.GetExport(PointerToLibObjC.Value, "_NSConcreteStackBlock"));

#pragma warning disable CA2255 // the resolver must be in place before the first call into the runtime
    [ModuleInitializer]
#pragma warning restore CA2255
    internal static void RegisterResolver()
    {
        NativeLibrary.SetDllImportResolver(typeof(NativeMethods).Assembly, Resolve);
    }

    private static nint Resolve(string libraryName, Assembly assembly, DllImportSearchPath? searchPath)
    {
        return libraryName == LIBOBJC ? PointerToLibObjC.Value : IntPtr.Zero;
    }

    /// <summary>
    /// The binary of a framework: inside its bundle on macOS, its GNUstep library on Linux. A
    /// framework with no counterpart keeps the macOS path, so loading it fails.
    /// </summary>
    internal static string GetFrameworkPath(string framework)
    {
        if (!OperatingSystem.IsMacOS() && _linuxFrameworks.TryGetValue(framework, out var library))
        {
            return library;
        }

        return "/System/Library/Frameworks/" + framework + ".framework/" + framework;
    }

    /// <summary>
    /// Whether a managed assembly, loaded from the program's dependencies, stands in for the framework.
    /// </summary>
    internal static bool IsStandIn(string framework)
    {
        return !OperatingSystem.IsMacOS() && _linuxStandIns.Contains(framework);
    }

    // --- Runtime ---

    [DllImport(LIBOBJC)]
    internal static extern nint objc_lookUpClass(string name);

    [DllImport(LIBOBJC)]
    internal static extern nint objc_getClass(string name);

    [DllImport(LIBOBJC)]
    internal static extern nint objc_allocateClassPair(nint superclass, string name, nuint extraBytes);

    [DllImport(LIBOBJC)]
    internal static extern void objc_registerClassPair(nint cls);

    [DllImport(LIBOBJC)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool class_addIvar(nint cls, string name, nuint size, byte alignment, string types);

    [DllImport(LIBOBJC)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool class_addMethod(nint cls, nint name, nint imp, string types);

    [DllImport(LIBOBJC)]
    internal static extern nint method_setImplementation(nint method, nint imp);

    [DllImport(LIBOBJC)]
    internal static extern nint class_getClassMethod(nint cls, nint name);

    [DllImport(LIBOBJC)]
    internal static extern nint class_getInstanceMethod(nint cls, nint name);

    [DllImport(LIBOBJC)]
    internal static extern nint class_getName(nint cls);

    [DllImport(LIBOBJC)]
    internal static extern nint class_getSuperclass(nint cls);

    [DllImport(LIBOBJC)]
    internal static extern nint method_copyArgumentType(nint method, uint index);

    [DllImport(LIBOBJC)]
    internal static extern nint method_copyReturnType(nint method);

    [DllImport(LIBOBJC)]
    internal static extern nint method_getImplementation(nint method);

    [DllImport(LIBOBJC)]
    internal static extern nint method_getName(nint method);

    [DllImport(LIBOBJC)]
    internal static extern nint object_getClass(nint obj);

    [DllImport(LIBOBJC)]
    internal static extern nint sel_getName(nint selector);

    [DllImport(LIBOBJC)]
    internal static extern nint sel_registerName(string name);

    // --- C library and marshalling ---

    internal static void* Alloc(nuint size)
    {
        return NativeMemory.Alloc(size);
    }

    /// <summary>
    /// C free: also releases the strings the runtime hands over with method_copy*.
    /// </summary>
    internal static void Free(void* ptr)
    {
        NativeMemory.Free(ptr);
    }

    internal static void Free(nint ptr)
    {
        NativeMemory.Free((void*)ptr);
    }

    internal static int SizeOf<T>()
    {
        return System.Runtime.InteropServices.Marshal.SizeOf<T>();
    }

    /// <summary>
    /// The native size of a type; a bool is one byte, as BOOL is.
    /// </summary>
    internal static int SizeOf(Type type)
    {
        if (type == typeof(bool))
        {
            return 1;
        }

        return System.Runtime.InteropServices.Marshal.SizeOf(type.IsEnum ? Enum.GetUnderlyingType(type) : type);
    }

    internal static void StructureToPointer<T>(T structure, nint ptr, bool deleteOld)
    {
        System.Runtime.InteropServices.Marshal.StructureToPtr(structure, ptr, deleteOld);
    }

    /// <summary>
    /// Writes a boxed value as native data: pointers, primitives (a bool as one byte), enums as their
    /// underlying type, other value types by their layout.
    /// </summary>
    internal static void ValueToPointer(object value, nint ptr)
    {
        switch (value)
        {
            case null: *(nint*)ptr = 0; break;
            case nint v: *(nint*)ptr = v; break;
            case nuint v: *(nuint*)ptr = v; break;
            case bool v: *(byte*)ptr = v ? (byte)1 : (byte)0; break;
            case sbyte v: *(sbyte*)ptr = v; break;
            case byte v: *(byte*)ptr = v; break;
            case short v: *(short*)ptr = v; break;
            case ushort v: *(ushort*)ptr = v; break;
            case char v: *(char*)ptr = v; break;
            case int v: *(int*)ptr = v; break;
            case uint v: *(uint*)ptr = v; break;
            case long v: *(long*)ptr = v; break;
            case ulong v: *(ulong*)ptr = v; break;
            case float v: *(float*)ptr = v; break;
            case double v: *(double*)ptr = v; break;
            case Enum v: ValueToPointer(Convert.ChangeType(v, Enum.GetUnderlyingType(v.GetType())), ptr); break;
            default: System.Runtime.InteropServices.Marshal.StructureToPtr(value, ptr, false); break;
        }
    }

    /// <summary>
    /// Reads native data as a boxed value of the given type, the reverse of ValueToPointer.
    /// </summary>
    internal static object PointerToStructure(nint ptr, Type type)
    {
        if (type == typeof(nint))
        {
            return *(nint*)ptr;
        }

        if (type == typeof(nuint))
        {
            return *(nuint*)ptr;
        }

        object value = Type.GetTypeCode(type) switch
        {
            TypeCode.Boolean => *(byte*)ptr != 0,
            TypeCode.SByte => *(sbyte*)ptr,
            TypeCode.Byte => *(byte*)ptr,
            TypeCode.Int16 => *(short*)ptr,
            TypeCode.UInt16 => *(ushort*)ptr,
            TypeCode.Char => *(char*)ptr,
            TypeCode.Int32 => *(int*)ptr,
            TypeCode.UInt32 => *(uint*)ptr,
            TypeCode.Int64 => *(long*)ptr,
            TypeCode.UInt64 => *(ulong*)ptr,
            TypeCode.Single => *(float*)ptr,
            TypeCode.Double => *(double*)ptr,
            _ => null,
        };
        if (value is null)
        {
            return System.Runtime.InteropServices.Marshal.PtrToStructure(ptr, type);
        }

        return type.IsEnum ? Enum.ToObject(type, value) : value;
    }

    internal static nint CopyStringToCStringAnsi(string value)
    {
        return System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(value);
    }

    internal static string PointerToStringAnsi(nint ptr)
    {
        return System.Runtime.InteropServices.Marshal.PtrToStringAnsi(ptr);
    }

    internal static string PointerToStringAuto(nint ptr)
    {
        return System.Runtime.InteropServices.Marshal.PtrToStringAuto(ptr);
    }
}

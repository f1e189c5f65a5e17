using System.Reflection;
using Selnebex.Native;
using Selnebex.Native.Implementations;
using Bridge = Selnebex.Native.ICalls.Runtime.Bridge;

namespace Selnebex;

/// <summary>
/// An Objective-C class. Get(Type) resolves the class a managed type binds to, and defines it in the
/// runtime when the type is a managed class the runtime does not have yet.
/// </summary>
public class Class : Id
{
    private static readonly object _definitionLock = new();

    public Class(IntPtr nativePointer) : base(nativePointer)
    {
    }

    public string Name => Native.ICalls.Class.GetName(NativePointer);

    /// <summary>
    /// The class of that name, or null when the runtime has none.
    /// </summary>
    public static Class Get(string name)
    {
        return Native.ICalls.Class.GetString(name);
    }

    public static Class Get(Type type)
    {
        var attribute = GetAttribute(type);
        var name = attribute?.Name ?? type.Name;
        lock (_definitionLock)
        {
            var cls = Get(name);
            if (cls is not null || attribute is null || attribute.IsNative)
            {
                return cls;
            }

            return Define(type, name);
        }
    }

    /// <summary>
    /// The Objective-C class name of a managed type: the attribute's name, else the type name.
    /// </summary>
    public static string GetAttributeName(Type type)
    {
        return GetAttribute(type)?.Name ?? type.Name;
    }

    private static ObjectiveCClassAttribute GetAttribute(Type type)
    {
        var attribute = Cache.LookupObjCClassAttribute(type);
        if (attribute is null)
        {
            attribute = type.GetCustomAttribute<ObjectiveCClassAttribute>(false);
            if (attribute is not null)
            {
                Cache.MapObjCClassAttribute(type, attribute);
            }
        }

        return attribute;
    }

    /// <summary>
    /// Creates the class under the class of the base type, with an instance variable for each
    /// [ObjectiveCIVar] property and the [ObjectiveCMessage] methods, and intercepts its dealloc.
    /// </summary>
    private static Class Define(Type type, string name)
    {
        // A managed class may define the very class its base type binds to (a stand-in for a
        // framework the host lacks); it goes under the class of the nearest base of another name.
        var baseType = type.BaseType;
        while (baseType is not null && GetAttributeName(baseType) == name)
        {
            baseType = baseType.BaseType;
        }

        var superClass = baseType is null ? null : Get(baseType);
        if (superClass is null)
        {
            Logger.Warn(LoggerDomains.GENERAL, $"No superclass for '{name}': the class is not defined");
            return null;
        }

        var ivars = type.GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Select(p => (Attribute: p.GetCustomAttribute<ObjectiveCIVarAttribute>(false), p.PropertyType))
            .Where(p => p.Attribute is not null)
            .ToArray();
        var cls = Bridge.CreateClass(name, superClass.Name, ivars.Select(p => p.Attribute.Name).ToArray(), ivars.Select(p => p.PropertyType).ToArray());
        NativeEntryPoint.AddMethods(cls, type);
        Bridge.InterceptDeallocFor(cls);
        return cls;
    }
}

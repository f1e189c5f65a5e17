using System.Reflection;
using Selnebex.Native.Implementations;

namespace Selnebex.Utils;

public static class TypeExtensions
{
    /// <summary>
    /// The type a value of this type travels as: the [ObjectiveCUnderlyingType] for the pointer
    /// width, else an enum's underlying type, else the type itself.
    /// </summary>
    public static Type GetUnderlyingType(this Type type, bool is64Bits)
    {
        var underlyingType = Cache.LookupUnderlyingType(type);
        if (underlyingType is not null)
        {
            return underlyingType;
        }

        var attributes = type.GetCustomAttributes<ObjectiveCUnderlyingTypeAttribute>(false).ToArray();
        underlyingType = attributes.FirstOrDefault(a => a.Is64Bits == is64Bits)?.Type
                         ?? attributes.FirstOrDefault()?.Type
                         ?? (type.IsEnum ? Enum.GetUnderlyingType(type) : type);
        Cache.MapUnderlyingType(type, underlyingType);
        return underlyingType;
    }

    /// <summary>
    /// The conversion operator from one type to the other, declared on either of them, or null.
    /// </summary>
    public static MethodInfo GetConverter(this Type from, Type to)
    {
        if (from == to)
        {
            return null;
        }

        return FindConverter(from, from, to) ?? FindConverter(to, from, to);
    }

    private static MethodInfo FindConverter(Type declaringType, Type from, Type to)
    {
        foreach (var method in declaringType.GetMethods(BindingFlags.Public | BindingFlags.Static))
        {
            if ((method.Name == "op_Implicit" || method.Name == "op_Explicit") && method.ReturnType == to)
            {
                var parameters = method.GetParameters();
                if (parameters.Length == 1 && parameters[0].ParameterType == from)
                {
                    return method;
                }
            }
        }

        return null;
    }
}

using System.Reflection;

namespace Selnebex.Native;

internal static class SupportDotNet
{
    /// <summary>
    /// The constructor that wraps a native pointer: every wrapper type declares one taking an IntPtr.
    /// </summary>
    internal static ConstructorInfo GetWrapperConstructor(Type type)
    {
        return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, [typeof(IntPtr)], null)
               ?? throw new MissingMethodException(type.FullName, ".ctor(IntPtr)");
    }
}

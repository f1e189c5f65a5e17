namespace Selnebex;

/// <summary>
/// Binds a managed type to an Objective-C class. Without a name the class is named after the type; a
/// class that is not native is defined in the runtime unless it already exists there.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class ObjectiveCClassAttribute : Attribute
{
    public ObjectiveCClassAttribute()
    {
    }

    public ObjectiveCClassAttribute(string name)
    {
        Name = name;
    }

    public string Name { get; }

    public bool IsNative { get; set; }
}

/// <summary>
/// Exports a method or property getter of a managed class under the given selector.
/// </summary>
[AttributeUsage(AttributeTargets.Method, Inherited = false)]
public sealed class ObjectiveCMessageAttribute : Attribute
{
    public ObjectiveCMessageAttribute(string selector)
    {
        Selector = selector;
    }

    public string Selector { get; }
}

/// <summary>
/// Declares an instance variable of a managed class, typed as the property it stands on.
/// </summary>
[AttributeUsage(AttributeTargets.Property, Inherited = false)]
public sealed class ObjectiveCIVarAttribute : Attribute
{
    public ObjectiveCIVarAttribute(string name)
    {
        Name = name;
    }

    public string Name { get; }
}

/// <summary>
/// The native type an enum or a value type travels as, per pointer width.
/// </summary>
[AttributeUsage(AttributeTargets.Enum | AttributeTargets.Struct, AllowMultiple = true)]
public sealed class ObjectiveCUnderlyingTypeAttribute : Attribute
{
    public ObjectiveCUnderlyingTypeAttribute(Type type)
    {
        Type = type;
    }

    public Type Type { get; }

    public bool Is64Bits { get; set; }
}

/// <summary>
/// Marks a property as an outlet set by nib loading.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class IBOutletAttribute : Attribute
{
}

/// <summary>
/// Marks a method as an action a nib can target.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public sealed class IBActionAttribute : Attribute
{
}

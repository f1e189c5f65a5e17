/*
 * Holds a delegate type together with its constructor, both fixed at construction.
 */
using System;
using System.Reflection;

namespace Selnebex.Generators;

internal sealed class DelegateTypeDefinition
{
    public DelegateTypeDefinition(Type type, ConstructorInfo constructor)
    {
        Type = type;
        Constructor = constructor;
    }

    public ConstructorInfo Constructor { get; }
    public Type Type { get; }
}

/*
 * Answers a managed type's Objective-C type encoding, size and alignment by reading the marshal
 * descriptor from Implementations.Marshal.GetDescriptor, called with null as its second argument.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using Selnebex.Generators;

namespace Selnebex.Native.ICalls;

internal static class ObjectiveCEncoding
{
    internal static string GetTypeEncodingInternal(Type type)
    {
        return Implementations.Marshal.GetDescriptor(type, null).Encoding;
    }

    internal static int GetTypeSizeInternal(Type type)
    {
        return Implementations.Marshal.GetDescriptor(type, null).Size;
    }

    internal static int GetTypeAlignmentInternal(Type type)
    {
        return Implementations.Marshal.GetDescriptor(type, null).Alignment;
    }
}

/*
 * Builds and caches the type descriptors that tell the messaging code how to pass each managed
 * type to native code: its Objective-C encoding, size, libffi type and optional conversion and
 * marshalling delegates. CreateDefaultDescriptors seeds the cache with the bridge's Block, Class
 * and Id types and the primitive CLR types. GetDescriptor answers from that cache; otherwise it
 * derives a descriptor from the shape of the type and stores it under that type, so each type is
 * built once until DestroyDescriptors clears the cache. Enums and other value types get converter
 * delegates that BuildConvertAdapter compiles from methods found by GetConverter.
 */
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using Selnebex.Native.ICalls.Runtime;
using Selnebex.Native.Implementations.Descriptors;
using Selnebex.Native.LibFfi;
using Selnebex.Utils;

namespace Selnebex.Native.Implementations;

internal static class Marshal
{
    // --- DESCRIPTORS ---

    internal static void CreateDefaultDescriptors()
    {
        if (Logger.DebugEnabled)
            Logger.Debug("General", "Create cache for descriptors");

        // Derived descriptors recurse into these entries. A struct or enum built from primitives
        // therefore depends on this seeding having run first.
        Cache.MapDescriptor(typeof(Block), SelnebexBlockDescriptor.Create());
        Cache.MapDescriptor(typeof(Class), SelnebexClassDescriptor.Create());
        Cache.MapDescriptor(typeof(Id), SelnebexIdDescriptor.Create(typeof(Id)));

        Cache.MapDescriptor(typeof(bool), SystemBooleanDescriptor.Create());
        Cache.MapDescriptor(typeof(byte), SystemByteDescriptor.Create());
        Cache.MapDescriptor(typeof(char), SystemCharDescriptor.Create());
        Cache.MapDescriptor(typeof(short), SystemInt16Descriptor.Create());
        Cache.MapDescriptor(typeof(int), SystemInt32Descriptor.Create());
        Cache.MapDescriptor(typeof(long), SystemInt64Descriptor.Create());
        Cache.MapDescriptor(typeof(nint), SystemIntPtrDescriptor.Create());
        Cache.MapDescriptor(typeof(sbyte), SystemSByteDescriptor.Create());
        Cache.MapDescriptor(typeof(string), SystemStringDescriptor.Create());
        Cache.MapDescriptor(typeof(ushort), SystemUInt16Descriptor.Create());
        Cache.MapDescriptor(typeof(uint), SystemUInt32Descriptor.Create());
        Cache.MapDescriptor(typeof(ulong), SystemUInt64Descriptor.Create());
        Cache.MapDescriptor(typeof(void), SystemVoidDescriptor.Create());
        // Double and float go through the struct descriptor with their own encoding, byte size and
        // FfiType. Messaging.GetMessage inspects the foreign type when choosing a floating-point
        // send entry point.
        Cache.MapDescriptor(typeof(double), SystemStructDescriptor.Create(typeof(double), "d", 8, FfiType.Double));
        Cache.MapDescriptor(typeof(float), SystemStructDescriptor.Create(typeof(float), "f", 4, FfiType.Float));
    }

    internal static void DestroyDescriptors()
    {
        if (Logger.DebugEnabled)
            Logger.Debug("General", "Destroy cache for descriptors");
        Cache.DestroyDescriptors();
    }
    
    /// <summary>
    /// The encoding is used only for the mismatch warning at the end and never shapes the
    /// descriptor. Recursive calls for field and underlying types pass null.
    /// </summary>
    internal static SelnebexTypeDescriptor GetDescriptor(Type type, string encoding)
    {
        if (Logger.DebugEnabled)
            Logger.Debug("Marshalling", "Get descriptor for " + type.Name);

        var cachedDescriptor = Cache.LookupDescriptor(type);
        // If we already have a descriptor for this type, return it.
        SelnebexTypeDescriptor descriptor;
        if (cachedDescriptor != null)
        {
            if (Logger.DebugEnabled)
                Logger.Debug("Marshalling", "Found descriptor for " + type.Name);
            descriptor = cachedDescriptor.Value;
        }
        else
        {
            if (Logger.DebugEnabled)
                Logger.Debug("Marshalling", "Creating descriptor for " + type.Name);
            // Managed reference ('&' suffix, e.g. int&, value type&)
            if (type.IsByRef)
            {
                descriptor = CopyDescriptor(GetDescriptor(typeof(nint), null));
                Cache.MapDescriptor(type, descriptor);
            }
            // Enums
            else if (type.IsEnum)
            {
                // An enum takes the encoding, size and foreign type of its underlying type. The
                // two converters handle the directions: enum to underlying on the way to native
                // code, underlying to enum on the way back.
                var underlyingType = type.GetUnderlyingType(ICalls.Runtime.Platform.Is64Bits);
                descriptor = CopyDescriptor(GetDescriptor(underlyingType, null));
                var convertFromManagedMethod = type.GetConverter(underlyingType);
                ConvertFromManagedDelegate convertFromManaged = convertFromManagedMethod != null
                    ? BuildConvertAdapter<ConvertFromManagedDelegate>(convertFromManagedMethod)
                    : null;
                descriptor.ConvertFromManaged = convertFromManaged;
                var convertToManagedMethod = underlyingType.GetConverter(type);
                ConvertToManagedDelegate convertToManaged = convertToManagedMethod != null
                    ? BuildConvertAdapter<ConvertToManagedDelegate>(convertToManagedMethod)
                    : null;
                descriptor.ConvertToManaged = convertToManaged;
                Cache.MapDescriptor(type, descriptor);
            }
            // Value types
            else if (type.IsValueType)
            {
                var underlyingType = type.GetUnderlyingType(ICalls.Runtime.Platform.Is64Bits);
                // Reuses the descriptor of the underlying type when one is already cached, such as
                // a primitive or a previously mapped type, instead of rebuilding the struct
                // layout.
                var cachedUnderlyingDescriptor = Cache.LookupDescriptor(underlyingType);
                if (cachedUnderlyingDescriptor != null)
                {
                    descriptor = CopyDescriptor(cachedUnderlyingDescriptor.Value);
                }
                else
                {
                    // Build struct encoding: {TypeName=encoding...}
                    var encStruct = new StringBuilder("{");
                    // For example, a struct Point with public fields double X and double Y gives
                    // "{Point=dd}", size 8 + 8 = 16, and a struct FfiType of [Double, Double].
                    encStruct.Append($"{underlyingType.Name}=");
                    var fields = underlyingType.GetFields(BindingFlags.Instance | BindingFlags.Public);
                    var ffiTypes = new List<FfiType>(fields.Length);
                    var size = 0;
                    foreach (var field in fields)
                    {
                        var fieldDescriptor = GetDescriptor(field.FieldType, null);
                        // Each field type is resolved recursively. A field whose descriptor has no
                        // encoding stops the build with an exception.
                        if (fieldDescriptor.Encoding != null) encStruct.Append(fieldDescriptor.Encoding);
                        else throw new Exception("Struct Field Encoding is null");
                        // The size is the plain sum of the field sizes.
                        size += fieldDescriptor.Size;
                        ffiTypes.Add(fieldDescriptor.ForeignType);
                    }
                    encStruct.Append("}");
                    var foreignType = new FfiType(TypeKind.Struct, ffiTypes);
                    var structEncoding = encStruct.ToString();
                    // Built for the underlying type but cached below under the requested type
                    // only.
                    descriptor = SystemStructDescriptor.Create(underlyingType, structEncoding, size, foreignType);
                }
                var convertFromManagedMethod = type.GetConverter(underlyingType);
                ConvertFromManagedDelegate convertFromManaged = convertFromManagedMethod != null
                    ? BuildConvertAdapter<ConvertFromManagedDelegate>(convertFromManagedMethod)
                    : null;
                descriptor.ConvertFromManaged = convertFromManaged;
                var convertToManagedMethod = underlyingType.GetConverter(type);
                ConvertToManagedDelegate convertToManaged = convertToManagedMethod != null
                    ? BuildConvertAdapter<ConvertToManagedDelegate>(convertToManagedMethod)
                    : null;
                descriptor.ConvertToManaged = convertToManaged;
                Cache.MapDescriptor(type, descriptor);
            }
            // Wrappers
            else if (typeof(IManagedWrapper).IsAssignableFrom(type) || type.IsSubclassOf(typeof(IManagedWrapper)))
            {
                var newDescriptor = SelnebexIdDescriptor.Create(type);
                descriptor = newDescriptor;
                Cache.MapDescriptor(type, newDescriptor);
            }
            // Block
            else if (type.IsSubclassOf(typeof(Block)))
            {
                descriptor = SelnebexBlockDescriptor.Create();
                Cache.MapDescriptor(type, descriptor);
            }
            else
            {
                // Any other uncached type, such as a class that is neither a wrapper nor a Block,
                // throws.
                throw new Exception("GetDescriptor Error (Type: " + type.FullName + ")");
            }
        }
        // The comparison runs only when the caller passed an encoding and warnings are enabled. A
        // mismatch is only logged, and the descriptor is still returned.
        if (encoding != null && Logger.WarningEnabled)
        {
            var typeEncoding = descriptor.Encoding;
            if (!SupportObjC.SelnebexCompareEncoding(typeEncoding, encoding))
            {
                Logger.Warn("Marshalling", "Mismatch between encoding " + typeEncoding + " and " + encoding);
            }
        }

        return descriptor;
    }

    private static SelnebexTypeDescriptor CopyDescriptor(SelnebexTypeDescriptor descriptor)
    {
        return descriptor;
    }

    /// <summary>
    /// Compiles a delegate that casts its object argument to the single parameter type of the
    /// method, calls the method statically with no instance, and boxes the result. For example, a
    /// converter static int ToInt(MyEnum e) becomes a delegate that takes a boxed MyEnum and
    /// returns a boxed int. Compilation happens once per type because the descriptor holding the
    /// delegate is cached.
    /// </summary>
    private static TDelegate BuildConvertAdapter<TDelegate>(MethodInfo method)
    {
        // (object target) => (object)((TargetType)target).Method()
        var targetParam = Expression.Parameter(typeof(object), "target");
        var parameters = method.GetParameters();
        if (parameters.Length != 1)
        {
            throw new InvalidOperationException("Converter method must have exactly one parameter.");
        }
        // An argument of the wrong type fails here, with an InvalidCastException when the delegate
        // runs.
        var casted = Expression.Convert(targetParam, parameters[0].ParameterType);
        var call = Expression.Call(method, casted);
        var converted = Expression.Convert(call, typeof(object));
        return Expression.Lambda<TDelegate>(converted, targetParam).Compile();
    }
}

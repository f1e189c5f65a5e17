// Stands in for the library registration of the PHP runtime (PHP.Core): a library assembly names its
// descriptor in an assembly-level PhpLibraryAttribute; loading the library creates the descriptor and
// calls its Loaded. The configuration types are carried only as the descriptor's parameter types.
using System;
using System.Reflection;
using System.Xml;

namespace PHP.Core {
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class PhpLibraryAttribute : Attribute {
        public PhpLibraryAttribute(Type descriptor, string name) {
            Descriptor = descriptor;
            Name = name;
        }

        public Type Descriptor { get; private set; }
        public string Name { get; private set; }
    }

    /// <summary>
    /// Marks a library method as the implementation of the PHP function <see cref="Name"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ImplementsFunctionAttribute : Attribute {
        public ImplementsFunctionAttribute(string name) {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public sealed class LibraryConfigStore {
    }

    public class ConfigContextBase {
    }

    public sealed class PhpConfigurationContext {
    }

    public abstract class PhpLibraryDescriptor {
        /// <summary>
        /// The attribute the library was loaded by; null until Loaded has run.
        /// </summary>
        public PhpLibraryAttribute LibraryAttribute { get; private set; }

        /// <summary>
        /// Loads the PHP library <paramref name="assembly"/>: creates the descriptor its PhpLibraryAttribute
        /// names and calls Loaded on it.
        /// </summary>
        public static PhpLibraryDescriptor Load(Assembly assembly) {
            PhpLibraryAttribute attribute = (PhpLibraryAttribute)Attribute.GetCustomAttribute(assembly, typeof(PhpLibraryAttribute));
            if (attribute == null)
                throw new ArgumentException(assembly.FullName + " is not a PHP library.", "assembly");
            PhpLibraryDescriptor descriptor = (PhpLibraryDescriptor)Activator.CreateInstance(attribute.Descriptor);
            descriptor.Loaded(attribute, new LibraryConfigStore());
            return descriptor;
        }

        protected virtual void Loaded(PhpLibraryAttribute assemblyAttribute, LibraryConfigStore config) {
            LibraryAttribute = assemblyAttribute;
        }

        /// <summary>
        /// Parses the library's section of the configuration into the user context.
        /// </summary>
        protected abstract ConfigContextBase ParseConfig(ConfigContextBase userContext,
            PhpConfigurationContext context, XmlNode section);
    }
}

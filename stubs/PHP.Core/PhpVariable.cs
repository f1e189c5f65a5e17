// Stands in for PHP.Core.PhpVariable and PHP.Core.PhpReference of the PHP runtime: a variable passed by
// reference arrives wrapped in a PhpReference, and Unwrap gives the value it holds.
namespace PHP.Core {
    /// <summary>
    /// A PHP variable passed by reference.
    /// </summary>
    public sealed class PhpReference {
        public object value;

        public PhpReference(object value) {
            this.value = value;
        }
    }

    public static class PhpVariable {
        /// <summary>
        /// The value held by a reference, or the object itself when it is not one.
        /// </summary>
        public static object Unwrap(object obj) {
            PhpReference reference = obj as PhpReference;
            return reference != null ? reference.value : obj;
        }
    }
}

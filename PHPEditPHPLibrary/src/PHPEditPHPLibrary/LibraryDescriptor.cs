/*
 * Registers this library with the PHP core: Loaded keeps the loaded instance for Singleton, and
 * ParseConfig returns the user context unchanged without reading the XML section.
 */
using PHP.Core;
using System.Xml;

namespace PHPEditPHPLibrary {
    /// <summary>
    /// Descriptor for PHP library.
    /// </summary>
    public sealed class LibraryDescriptor : PhpLibraryDescriptor {
        public const string ExtPHPEdit = "phpedit";
        /// <summary>
        /// Null until Loaded runs.
        /// </summary>
        static LibraryDescriptor singleton;
        internal static LibraryDescriptor Singleton {
            get {
                return singleton;
            }
        }

        #region PhpLibraryDescriptor Members

        protected override void Loaded(PhpLibraryAttribute assemblyAttribute,
            LibraryConfigStore config) {
            base.Loaded(assemblyAttribute, config);
            // Set only after base.Loaded returns, so an exception there leaves Singleton null.
            singleton = this;
        }


        protected override ConfigContextBase ParseConfig(ConfigContextBase userContext,
            PhpConfigurationContext context, XmlNode section) {
            return userContext;
        }
        #endregion
    }
}

// Replaces the types of the VistaDB engine's VistaDB namespace that FTMDotNetServices uses: the column types, the open modes
// and a field's value. The numbers of VistaDBType are this replacement's own; a host passing types as integers
// takes them from here.
using System;

namespace VistaDB {
    /// <summary>
    /// The column types the program creates and reads.
    /// </summary>
    public enum VistaDBType {
        NVarChar,
        Int,
        DateTime,
        Image
    }

    /// <summary>
    /// How a database file is opened; both modes hold the file for this process alone until it is closed.
    /// </summary>
    public enum VistaDBDatabaseOpenMode {
        ExclusiveReadOnly,
        ExclusiveReadWrite
    }

    /// <summary>
    /// A field of the current row, or a column of a schema (whose value is null).
    /// </summary>
    public interface IVistaDBValue {
        /// <summary>
        /// string for NVarChar, int for Int, DateTime for DateTime, byte[] for Image; null when the field is NULL.
        /// </summary>
        object Value { get; }

        bool IsNull { get; }

        VistaDBType Type { get; }
    }
}

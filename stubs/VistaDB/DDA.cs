// Replaces the direct data access (DDA) interface of the VistaDB engine, namespace VistaDB.DDA: the engine's entry
// point, databases, table schemas and table cursors, with the members FTMDotNetServices calls. The work is done by SQLite
// (Microsoft.Data.Sqlite): a database is one SQLite file, a table one SQLite table, an index one SQLite index.
// Text compares by code point. The file is not encrypted: its password is kept as a salted hash and checked.
// Arguments the program always passes alike and that SQLite has no use for are taken and not used: the
// second and fourth to sixth of CreateDatabase, those of PackDatabase besides the file, passwords and hook, the
// exclusive flag of tables (the database is held exclusively already), SetFilter's second, and the column
// attributes besides allowNull.
using System;

namespace VistaDB.DDA {
    /// <summary>
    /// Progress of a long operation (packing), handed to a <see cref="GaugeHookInfo"/>.
    /// </summary>
    public interface IVistaDBHookInfo {
        /// <summary>
        /// Percent done, 0 to 100.
        /// </summary>
        int Progress { get; }
    }

    public delegate void GaugeHookInfo(IVistaDBHookInfo info);

    /// <summary>
    /// The engine: <c>VistaDBEngine.Connections.OpenDDA()</c> gives the direct data access object.
    /// </summary>
    public sealed class VistaDBEngine {
        public static readonly VistaDBEngine Connections = new VistaDBEngine();

        VistaDBEngine() {
        }

        public IVistaDBDDA OpenDDA() {
            return new SqliteDDA();
        }
    }

    public interface IVistaDBDDA {
        /// <summary>
        /// Creates the database file and returns it open for read and write; an existing file is refused.
        /// The password is checked by every later open and pack.
        /// </summary>
        IVistaDBDatabase CreateDatabase(string fileName, bool stayOpen, string password, int pageSize, int lcid, bool caseSensitive);

        /// <summary>
        /// Opens the file for this process alone; a wrong password, a missing file or a file another
        /// connection holds is refused.
        /// </summary>
        IVistaDBDatabase OpenDatabase(string fileName, VistaDBDatabaseOpenMode mode, string password);

        /// <summary>
        /// Compacts the file in place, reporting progress to the hook (which may be null).
        /// </summary>
        void PackDatabase(string fileName, string password, bool backup, GaugeHookInfo hook);

        /// <summary>
        /// Compacts the file in place and gives it the new password.
        /// </summary>
        void PackDatabase(string fileName, string password, string newPassword, int pageSize, int lcid, bool caseSensitive, bool backup, GaugeHookInfo hook);
    }

    public interface IVistaDBDatabase : IDisposable {
        bool IsClosed { get; }

        VistaDBDatabaseOpenMode Mode { get; }

        void Close();

        bool ContainsTable(string tableName);

        void DropTable(string tableName);

        /// <summary>
        /// An empty schema for a table to be made with <see cref="CreateTable"/>.
        /// </summary>
        IVistaDBTableSchema NewTable(string tableName);

        IVistaDBTable CreateTable(IVistaDBTableSchema schema, bool exclusive, bool readOnly);

        IVistaDBTable OpenTable(string tableName, bool exclusive, bool readOnly);

        /// <summary>
        /// The schema of an existing table, to read or to change and hand to <see cref="AlterTable"/>.
        /// </summary>
        IVistaDBTableSchema TableSchema(string tableName);

        /// <summary>
        /// Gives the table the columns, column order, name and indexes of the schema, keeping its rows
        /// (the values of the columns that stay). The table must not be open.
        /// </summary>
        void AlterTable(string tableName, IVistaDBTableSchema schema);
    }

    public interface IVistaDBTableSchema {
        /// <summary>
        /// Setting it renames the table when the schema is handed to AlterTable.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// The column of that name, null when there is none. Its Type is the column's type.
        /// </summary>
        IVistaDBValue this[string columnName] { get; }

        IVistaDBIndexList Indexes { get; }

        /// <summary>
        /// Appends a column. NVarChar takes a maximum length of 1 to 8192 characters; text is stored as UTF-8
        /// whatever the code page.
        /// </summary>
        void AddColumn(string columnName, VistaDBType type, int maxLength, int codePage);

        /// <summary>
        /// Whether the column takes NULL; the other attributes are not kept by this replacement.
        /// </summary>
        void DefineColumnAttributes(string columnName, bool allowNull, bool readOnly, bool encrypted, bool packed, string caption, string description);

        /// <summary>
        /// Moves the column to the given position (0 is first).
        /// </summary>
        void AlterColumnOrder(string columnName, int position);

        void DropColumn(string columnName);
    }

    public interface IVistaDBIndexList {
        /// <summary>
        /// The key expression of the index of that name, null when the table has none.
        /// </summary>
        string this[string indexName] { get; }
    }

    /// <summary>
    /// A cursor over a table's rows, in the order of the active index (the row's insertion order when none is
    /// active), limited by the filter and the scope. Put methods change the current row, or the new row after
    /// Insert, until Post writes it; moving the cursor first drops the change.
    /// </summary>
    public interface IVistaDBTable : IDisposable {
        bool EndOfTable { get; }

        /// <summary>
        /// The rows of the table, whatever the filter and scope.
        /// </summary>
        long RowCount { get; }

        /// <summary>
        /// Name of the index that orders the rows; empty for none.
        /// </summary>
        string ActiveIndex { get; set; }

        void First();

        void Last();

        void Next();

        IVistaDBValue Get(int columnIndex);

        void Insert();

        void Post();

        void Delete();

        void PutString(int columnIndex, string value);

        void PutInt32(int columnIndex, int value);

        void PutDateTime(int columnIndex, DateTime value);

        void PutBinary(int columnIndex, byte[] value);

        void PutNull(int columnIndex);

        /// <summary>
        /// Creates an index whose key expression lists its columns separated by ';'. A primary index, like a
        /// unique one, refuses two rows with the same key.
        /// </summary>
        void CreateIndex(string indexName, string keyExpression, bool primary, bool unique);

        void DropIndex(string indexName);

        /// <summary>
        /// Keeps only the rows the expression holds for, and moves to the first. The expression compares
        /// columns (by name, or in [brackets]) with 'text' and number literals by = &lt;&gt; != &lt; &lt;= &gt; &gt;= and LIKE,
        /// tests IS [NOT] NULL, and joins with AND, OR, NOT and parentheses.
        /// </summary>
        void SetFilter(string expression, bool optimize);

        void ResetFilter();

        /// <summary>
        /// Keeps only the rows whose key in the active index lies between the two keys, and moves to the first.
        /// A key lists the values of the index's columns (the first ones, or all) separated by ';', text in
        /// 'quotes' or bare.
        /// </summary>
        void SetScope(string lowKey, string highKey);

        void ResetScope();

        /// <summary>
        /// Makes the index active (the active one when it is empty) and moves to the first row whose key equals
        /// the given one (written as for SetScope); with partial matching, the last value given for a text
        /// column is a prefix. Without a match, a soft position moves to the first row with a greater key (the
        /// end when there is none) and a hard one stays; both return false.
        /// </summary>
        bool Find(string key, string indexName, bool partialMatching, bool softPosition);

        void Close();
    }
}

// Replaces the VistaDB engine's table schema: the columns of a table, in order, with their types, maximum
// lengths and NULL rule, and its indexes. It is read from SQLite's table and index lists; a column's declared
// SQLite type is its VistaDB type ("NVarChar(50)", "Int", "DateTime", "Image").
using System;
using System.Collections.Generic;
using System.Linq;

namespace VistaDB.DDA {
    sealed class TableSchema : IVistaDBTableSchema {
        /// <summary>
        /// The longest NVarChar column the engine takes.
        /// </summary>
        const int MaxNVarCharLength = 8192;

        internal readonly List<Column> Columns = new List<Column>();
        readonly IndexList indexes = new IndexList();

        internal TableSchema(string name) {
            Name = name;
        }

        public string Name { get; set; }

        public IVistaDBValue this[string columnName] {
            get { return Columns.Find(c => string.Equals(c.Name, columnName, StringComparison.OrdinalIgnoreCase)); }
        }

        public IVistaDBIndexList Indexes {
            get { return indexes; }
        }

        /// <summary>
        /// The codePage argument is ignored in this stub, so no column keeps a code page, whereas
        /// VistaDB's AddColumn records it with the new column.
        /// </summary>
        public void AddColumn(string columnName, VistaDBType type, int maxLength, int codePage) {
            if (this[columnName] != null)
                throw new ArgumentException("The table already has a column " + columnName);
            if (type == VistaDBType.NVarChar && (maxLength < 1 || maxLength > MaxNVarCharLength))
                throw new ArgumentOutOfRangeException(nameof(maxLength), "An NVarChar column holds 1 to " + MaxNVarCharLength + " characters.");
            Columns.Add(new Column(columnName, type, type == VistaDBType.NVarChar ? maxLength : 0, true));
        }

        /// <summary>
        /// Only allowNull is kept in this stub; readOnly, encrypted, packed, caption and
        /// description are ignored, whereas VistaDB's DefineColumnAttributes stores them as
        /// attributes of the column.
        /// </summary>
        public void DefineColumnAttributes(string columnName, bool allowNull, bool readOnly, bool encrypted, bool packed, string caption, string description) {
            Get(columnName).AllowNull = allowNull;
        }

        public void AlterColumnOrder(string columnName, int position) {
            Column column = Get(columnName);
            Columns.Remove(column);
            Columns.Insert(position, column);
        }

        public void DropColumn(string columnName) {
            Column column = Get(columnName);
            Columns.Remove(column);
            // An index on the column goes with it.
            foreach (string name in indexes.Map.Where(i => i.Value.Columns.Contains(column.Name)).Select(i => i.Key).ToList())
                indexes.Map.Remove(name);
        }

        internal Column Get(string columnName) {
            return (Column)this[columnName] ?? throw new ArgumentException("The table has no column " + columnName);
        }

        internal Index FindIndex(string indexName) {
            return indexes.Map.TryGetValue(indexName, out Index index) ? index : null;
        }

        /// <summary>
        /// Makes the table under the given name, without the indexes.
        /// </summary>
        internal void Create(SqliteDatabase database, string tableName) {
            database.Execute(new Sql("CREATE TABLE " + SqliteDatabase.Quote(tableName) + " (" + string.Join(", ", Columns.Select(c => c.Definition)) + ")"));
        }

        internal void CreateIndexes(SqliteDatabase database, string tableName) {
            foreach (KeyValuePair<string, Index> index in indexes.Map)
                CreateIndex(database, tableName, index.Key, index.Value);
        }

        internal static void CreateIndex(SqliteDatabase database, string tableName, string indexName, Index index) {
            database.Execute(new Sql("CREATE " + (index.Unique ? "UNIQUE " : "") + "INDEX " + SqliteDatabase.Quote(indexName) + " ON " + SqliteDatabase.Quote(tableName)
                + " (" + string.Join(", ", index.Columns.Select(SqliteDatabase.Quote)) + ")"));
        }

        internal static TableSchema Read(SqliteDatabase database, string tableName) {
            TableSchema schema = new TableSchema(tableName);
            foreach (object[] row in database.Query(new Sql("SELECT name, type, \"notnull\" FROM pragma_table_info($0) ORDER BY cid", tableName))) {
                string declared = (string)row[1];
                int open = declared.IndexOf('(');
                VistaDBType type = Enum.Parse<VistaDBType>(open < 0 ? declared : declared.Substring(0, open), true);
                int maxLength = open < 0 ? 0 : int.Parse(declared.Substring(open + 1, declared.Length - open - 2));
                schema.Columns.Add(new Column((string)row[0], type, maxLength, (long)row[2] == 0));
            }
            if (schema.Columns.Count == 0)
                throw new ArgumentException("The database has no table " + tableName);
            // Only the indexes made by CreateIndex ('c'), not SQLite's own.
            foreach (object[] row in database.Query(new Sql("SELECT name, \"unique\" FROM pragma_index_list($0) WHERE origin = 'c'", tableName))) {
                string[] columns = database.Query(new Sql("SELECT name FROM pragma_index_info($0) ORDER BY seqno", row[0])).Select(c => (string)c[0]).ToArray();
                schema.indexes.Map.Add((string)row[0], new Index(columns, (long)row[1] != 0));
            }
            return schema;
        }

        internal sealed record Index(string[] Columns, bool Unique);

        sealed class IndexList : IVistaDBIndexList {
            internal readonly Dictionary<string, Index> Map = new Dictionary<string, Index>(StringComparer.OrdinalIgnoreCase);

            public string this[string indexName] {
                get { return Map.TryGetValue(indexName, out Index index) ? string.Join(";", index.Columns) : null; }
            }
        }
    }

    sealed class Column : IVistaDBValue {
        internal Column(string name, VistaDBType type, int maxLength, bool allowNull) {
            Name = name;
            Type = type;
            MaxLength = maxLength;
            AllowNull = allowNull;
        }

        internal string Name { get; }

        public VistaDBType Type { get; }

        internal int MaxLength { get; }

        internal bool AllowNull { get; set; }

        public object Value {
            get { return null; }
        }

        public bool IsNull {
            get { return true; }
        }

        internal string Definition {
            get { return SqliteDatabase.Quote(Name) + " " + Type + (Type == VistaDBType.NVarChar ? "(" + MaxLength + ")" : "") + (AllowNull ? "" : " NOT NULL"); }
        }
    }
}

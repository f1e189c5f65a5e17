// Replaces the VistaDB engine's table cursor on a SQLite table. The cursor keeps the row ids of the rows it
// visits, in the active index's order and within the filter and scope, read anew when it moves to the first or
// last row, when the order or the limits change, and after each write. Dates are stored as sortable text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace VistaDB.DDA {
    sealed class SqliteTable : IVistaDBTable {
        const string DateFormat = "yyyy-MM-dd HH:mm:ss.fffffff";

        readonly SqliteDatabase database;
        readonly string tableName;
        readonly bool readOnly;
        TableSchema schema;
        string activeIndex = string.Empty;
        string[] keyColumns = new string[0];
        Action<Sql> filter;
        Action<Sql> scope;
        List<long> rows = new List<long>();
        int position;
        /// <summary>
        /// The fields of the current row, or of the new row after Insert; null at the end of the table.
        /// </summary>
        object[] values;
        bool changed;
        bool inserting;
        bool closed;

        internal SqliteTable(SqliteDatabase database, string tableName, bool readOnly) {
            this.database = database;
            this.tableName = tableName;
            this.readOnly = readOnly;
            schema = TableSchema.Read(database, tableName);
            First();
        }

        public bool EndOfTable {
            get { return position < 0 || position >= rows.Count; }
        }

        public long RowCount {
            get { return Convert.ToInt64(Open().Scalar(new Sql("SELECT COUNT(*) FROM " + SqliteDatabase.Quote(tableName)))); }
        }

        public string ActiveIndex {
            get { return activeIndex; }
            set {
                Open();
                string[] columns = new string[0];
                if (!string.IsNullOrEmpty(value))
                    columns = (schema.FindIndex(value) ?? throw new ArgumentException("The table has no index " + value)).Columns;
                long? current = EndOfTable ? null : rows[position];
                activeIndex = value ?? string.Empty;
                keyColumns = columns;
                Load();
                MoveTo(current);
            }
        }

        public void First() {
            Load();
            position = 0;
            Read();
        }

        public void Last() {
            Load();
            position = rows.Count - 1;
            Read();
        }

        public void Next() {
            Open();
            if (position < rows.Count)
                position++;
            Read();
        }

        public IVistaDBValue Get(int columnIndex) {
            Open();
            if (values == null)
                throw new InvalidOperationException("There is no current row.");
            return new FieldValue(schema.Columns[columnIndex].Type, values[columnIndex]);
        }

        public void Insert() {
            Writable();
            values = new object[schema.Columns.Count];
            inserting = true;
        }

        public void PutString(int columnIndex, string value) {
            Put(columnIndex, value, VistaDBType.NVarChar);
        }

        public void PutInt32(int columnIndex, int value) {
            Put(columnIndex, value, VistaDBType.Int);
        }

        public void PutDateTime(int columnIndex, DateTime value) {
            Put(columnIndex, value, VistaDBType.DateTime);
        }

        public void PutBinary(int columnIndex, byte[] value) {
            Put(columnIndex, value, VistaDBType.Image);
        }

        public void PutNull(int columnIndex) {
            Put(columnIndex, null, schema.Columns[columnIndex].Type);
        }

        void Put(int columnIndex, object value, VistaDBType type) {
            Writable();
            if (values == null)
                throw new InvalidOperationException("There is no current row.");
            Column column = schema.Columns[columnIndex];
            if (column.Type != type)
                throw new InvalidCastException("Column " + column.Name + " is " + column.Type + ", not " + type + ".");
            if (value is string text && text.Length > column.MaxLength)
                throw new ArgumentException("Column " + column.Name + " holds at most " + column.MaxLength + " characters.");
            values[columnIndex] = value;
            changed = true;
        }

        /// <summary>
        /// Writes the new or changed row and moves to it (to the end when it lies outside the filter or scope).
        /// </summary>
        public void Post() {
            Writable();
            if (!inserting && !changed)
                return;
            string quotedName = SqliteDatabase.Quote(tableName);
            Sql sql;
            if (inserting) {
                sql = new Sql("INSERT INTO " + quotedName + " (" + string.Join(", ", schema.Columns.Select(c => SqliteDatabase.Quote(c.Name))) + ") VALUES (");
                for (int i = 0; i < values.Length; i++)
                    sql.Add(i > 0 ? ", " : "").Value(ToStored(values[i]));
                sql.Add(") RETURNING rowid");
            } else {
                sql = new Sql("UPDATE " + quotedName + " SET ");
                for (int i = 0; i < values.Length; i++)
                    sql.Add((i > 0 ? ", " : "") + SqliteDatabase.Quote(schema.Columns[i].Name) + " = ").Value(ToStored(values[i]));
                sql.Add(" WHERE rowid = ").Value(rows[position]).Add(" RETURNING rowid");
            }
            long rowId = (long)database.Scalar(sql);
            Load();
            MoveTo(rowId);
        }

        /// <summary>
        /// Deletes the current row and moves to the one that followed it.
        /// </summary>
        public void Delete() {
            Writable();
            if (EndOfTable)
                throw new InvalidOperationException("There is no current row.");
            database.Execute(new Sql("DELETE FROM " + SqliteDatabase.Quote(tableName) + " WHERE rowid = $0", rows[position]));
            int at = position;
            Load();
            position = at;
            Read();
        }

        public void CreateIndex(string indexName, string keyExpression, bool primary, bool unique) {
            Writable();
            string[] columns = keyExpression.Split(';').Select(c => schema.Get(c.Trim()).Name).ToArray();
            TableSchema.CreateIndex(database, tableName, indexName, new TableSchema.Index(columns, primary || unique));
            schema = TableSchema.Read(database, tableName);
        }

        public void DropIndex(string indexName) {
            Writable();
            if (schema.FindIndex(indexName) == null)
                throw new ArgumentException("The table has no index " + indexName);
            database.Execute(new Sql("DROP INDEX " + SqliteDatabase.Quote(indexName)));
            if (string.Equals(activeIndex, indexName, StringComparison.OrdinalIgnoreCase))
                ActiveIndex = string.Empty;
            schema = TableSchema.Read(database, tableName);
        }

        public void SetFilter(string expression, bool optimize) {
            Open();
            if (string.IsNullOrWhiteSpace(expression)) {
                ResetFilter();
                return;
            }
            List<object> parts = Expressions.TranslateFilter(expression, schema);
            Action<Sql> previous = filter;
            filter = sql => Expressions.Emit(sql, parts);
            try {
                First();
            } catch {
                filter = previous;
                throw;
            }
        }

        public void ResetFilter() {
            filter = null;
            First();
        }

        public void SetScope(string lowKey, string highKey) {
            Open();
            string[] columns = IndexColumns();
            object[] low = Expressions.ParseKey(lowKey, columns, schema);
            object[] high = Expressions.ParseKey(highKey, columns, schema);
            scope = sql => {
                Expressions.CompareKey(sql, columns, low, ">=");
                sql.Add(" AND ");
                Expressions.CompareKey(sql, columns, high, "<=");
            };
            First();
        }

        public void ResetScope() {
            scope = null;
            First();
        }

        public bool Find(string key, string indexName, bool partialMatching, bool softPosition) {
            Open();
            if (!string.IsNullOrEmpty(indexName))
                ActiveIndex = indexName;
            string[] columns = IndexColumns();
            object[] keyValues = Expressions.ParseKey(key, columns, schema);
            Sql exact = Select();
            for (int i = 0; i < keyValues.Length; i++) {
                string column = SqliteDatabase.Quote(columns[i]);
                if (partialMatching && i == keyValues.Length - 1 && keyValues[i] is string)
                    exact.Add(" AND substr(" + column + ", 1, length(").Value(keyValues[i]).Add(")) = ").Value(keyValues[i]);
                else
                    exact.Add(" AND " + column + " = ").Value(keyValues[i]);
            }
            long? found = FirstOf(exact);
            if (found == null && softPosition) {
                Sql following = Select().Add(" AND ");
                Expressions.CompareKey(following, columns, keyValues, ">=");
                MoveTo(FirstOf(following));
            } else if (found != null) {
                MoveTo(found);
            }
            return found != null;
        }

        public void Close() {
            closed = true;
            rows.Clear();
            values = null;
        }

        public void Dispose() {
            Close();
        }

        string[] IndexColumns() {
            if (keyColumns.Length == 0)
                throw new InvalidOperationException("The table has no active index.");
            return keyColumns;
        }

        /// <summary>
        /// The row ids the cursor visits, without the order.
        /// </summary>
        Sql Select() {
            Sql sql = new Sql("SELECT rowid FROM " + SqliteDatabase.Quote(tableName) + " WHERE 1 = 1");
            if (filter != null) {
                sql.Add(" AND (");
                filter(sql);
                sql.Add(")");
            }
            if (scope != null) {
                sql.Add(" AND ");
                scope(sql);
            }
            return sql;
        }

        string OrderBy() {
            return " ORDER BY " + string.Concat(keyColumns.Select(c => SqliteDatabase.Quote(c) + ", ")) + "rowid";
        }

        long? FirstOf(Sql sql) {
            List<object[]> found = Open().Query(sql.Add(OrderBy() + " LIMIT 1"));
            return found.Count == 0 ? null : (long)found[0][0];
        }

        void Load() {
            rows = Open().Query(Select().Add(OrderBy())).Select(r => (long)r[0]).ToList();
        }

        void MoveTo(long? rowId) {
            position = rowId == null ? -1 : rows.IndexOf(rowId.Value);
            if (position < 0)
                position = rows.Count;
            Read();
        }

        /// <summary>
        /// Reads the fields of the row at the position, dropping a change not posted.
        /// </summary>
        void Read() {
            changed = false;
            inserting = false;
            values = null;
            if (EndOfTable)
                return;
            List<Column> columns = schema.Columns;
            object[] stored = database.Query(new Sql("SELECT " + string.Join(", ", columns.Select(c => SqliteDatabase.Quote(c.Name))) + " FROM " + SqliteDatabase.Quote(tableName) + " WHERE rowid = $0", rows[position]))[0];
            values = new object[stored.Length];
            for (int i = 0; i < stored.Length; i++)
                values[i] = FromStored(columns[i].Type, stored[i]);
        }

        internal static object ToStored(object value) {
            return value is DateTime date ? date.ToString(DateFormat, CultureInfo.InvariantCulture) : value;
        }

        static object FromStored(VistaDBType type, object stored) {
            if (stored is DBNull)
                return null;
            switch (type) {
                case VistaDBType.Int:
                    return Convert.ToInt32(stored);
                case VistaDBType.DateTime:
                    return DateTime.ParseExact((string)stored, DateFormat, CultureInfo.InvariantCulture);
                default:
                    return stored;
            }
        }

        SqliteDatabase Open() {
            if (closed || database.IsClosed)
                throw new ObjectDisposedException(nameof(IVistaDBTable), "The table is closed.");
            return database;
        }

        void Writable() {
            Open();
            if (readOnly)
                throw new InvalidOperationException("The table is open read-only.");
        }

        sealed record FieldValue(VistaDBType Type, object Value) : IVistaDBValue {
            public bool IsNull {
                get { return Value == null; }
            }
        }
    }
}

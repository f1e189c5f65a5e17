// Replaces the VistaDB engine's database files on SQLite: SqliteDDA creates, opens and packs them, SqliteDatabase
// is one open file, held by its connection alone. Every value goes into the SQL as a parameter; names of tables,
// columns and indexes go in quoted.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Data.Sqlite;

namespace VistaDB.DDA {
    sealed class SqliteDDA : IVistaDBDDA {
        public IVistaDBDatabase CreateDatabase(string fileName, bool stayOpen, string password, int pageSize, int lcid, bool caseSensitive) {
            if (File.Exists(fileName))
                throw new IOException("The database file already exists: " + fileName);
            try {
                return new SqliteDatabase(fileName, VistaDBDatabaseOpenMode.ExclusiveReadWrite, password, true);
            } catch {
                if (File.Exists(fileName))
                    File.Delete(fileName);
                throw;
            }
        }

        public IVistaDBDatabase OpenDatabase(string fileName, VistaDBDatabaseOpenMode mode, string password) {
            return new SqliteDatabase(fileName, mode, password, false);
        }

        public void PackDatabase(string fileName, string password, bool backup, GaugeHookInfo hook) {
            Pack(fileName, password, null, hook);
        }

        public void PackDatabase(string fileName, string password, string newPassword, int pageSize, int lcid, bool caseSensitive, bool backup, GaugeHookInfo hook) {
            Pack(fileName, password, newPassword ?? string.Empty, hook);
        }

        static void Pack(string fileName, string password, string newPassword, GaugeHookInfo hook) {
            using (SqliteDatabase database = new SqliteDatabase(fileName, VistaDBDatabaseOpenMode.ExclusiveReadWrite, password, false)) {
                hook?.Invoke(new PackProgress(0));
                if (newPassword != null)
                    database.SetPassword(newPassword);
                // Rewrites the file without its free pages.
                database.Execute(new Sql("VACUUM"));
                hook?.Invoke(new PackProgress(100));
            }
        }

        sealed record PackProgress(int Progress) : IVistaDBHookInfo;
    }

    sealed class SqliteDatabase : IVistaDBDatabase {
        /// <summary>
        /// Holds the salt and hash of the password; not one of the database's tables.
        /// </summary>
        const string PasswordTable = "_vistadb_password";

        SqliteConnection connection;
        SqliteTransaction transaction;

        internal SqliteDatabase(string fileName, VistaDBDatabaseOpenMode mode, string password, bool create) {
            Mode = mode;
            // No pooling, so that closing releases the file; a file another connection holds is given up after a second.
            SqliteConnectionStringBuilder settings = new SqliteConnectionStringBuilder {
                DataSource = fileName,
                Mode = create ? SqliteOpenMode.ReadWriteCreate : mode == VistaDBDatabaseOpenMode.ExclusiveReadOnly ? SqliteOpenMode.ReadOnly : SqliteOpenMode.ReadWrite,
                Pooling = false,
                DefaultTimeout = 1
            };
            connection = new SqliteConnection(settings.ToString());
            try {
                connection.Open();
                // In exclusive locking mode a lock once taken is kept until the connection closes: the first read
                // keeps writers out, and the transaction below everyone.
                Execute(new Sql("PRAGMA locking_mode = EXCLUSIVE"));
                if (mode == VistaDBDatabaseOpenMode.ExclusiveReadWrite)
                    Execute(new Sql("BEGIN EXCLUSIVE; COMMIT"));
                if (create) {
                    Execute(new Sql("CREATE TABLE " + Quote(PasswordTable) + " (salt BLOB NOT NULL, hash BLOB NOT NULL)"));
                    SetPassword(password);
                } else {
                    CheckPassword(password);
                }
            } catch {
                Close();
                throw;
            }
        }

        public bool IsClosed {
            get { return connection == null; }
        }

        public VistaDBDatabaseOpenMode Mode { get; }

        public void Close() {
            if (connection != null) {
                connection.Dispose();
                connection = null;
            }
        }

        public void Dispose() {
            Close();
        }

        public bool ContainsTable(string tableName) {
            return Convert.ToInt64(Scalar(new Sql("SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = $0 COLLATE NOCASE AND name <> $1", tableName, PasswordTable))) > 0;
        }

        public void DropTable(string tableName) {
            Execute(new Sql("DROP TABLE " + Quote(tableName)));
        }

        public IVistaDBTableSchema NewTable(string tableName) {
            return new TableSchema(tableName);
        }

        public IVistaDBTable CreateTable(IVistaDBTableSchema schema, bool exclusive, bool readOnly) {
            TableSchema tableSchema = (TableSchema)schema;
            InTransaction(() => {
                tableSchema.Create(this, tableSchema.Name);
                tableSchema.CreateIndexes(this, tableSchema.Name);
            });
            return OpenTable(tableSchema.Name, exclusive, readOnly);
        }

        public IVistaDBTable OpenTable(string tableName, bool exclusive, bool readOnly) {
            return new SqliteTable(this, tableName, readOnly || Mode == VistaDBDatabaseOpenMode.ExclusiveReadOnly);
        }

        public IVistaDBTableSchema TableSchema(string tableName) {
            return VistaDB.DDA.TableSchema.Read(this, tableName);
        }

        public void AlterTable(string tableName, IVistaDBTableSchema schema) {
            TableSchema target = (TableSchema)schema;
            TableSchema current = VistaDB.DDA.TableSchema.Read(this, tableName);
            List<string> kept = new List<string>();
            foreach (Column column in target.Columns)
                if (current[column.Name] != null)
                    kept.Add(Quote(column.Name));
            const string rebuilt = "_vistadb_alter";
            // SQLite cannot reorder columns: the table is made anew and its rows copied over.
            InTransaction(() => {
                target.Create(this, rebuilt);
                if (kept.Count > 0)
                    Execute(new Sql("INSERT INTO " + Quote(rebuilt) + " (" + string.Join(", ", kept) + ") SELECT " + string.Join(", ", kept) + " FROM " + Quote(tableName)));
                Execute(new Sql("DROP TABLE " + Quote(tableName)));
                Execute(new Sql("ALTER TABLE " + Quote(rebuilt) + " RENAME TO " + Quote(target.Name)));
                target.CreateIndexes(this, target.Name);
            });
        }

        internal void SetPassword(string password) {
            byte[] salt = RandomNumberGenerator.GetBytes(16);
            Execute(new Sql("DELETE FROM " + Quote(PasswordTable)));
            Execute(new Sql("INSERT INTO " + Quote(PasswordTable) + " (salt, hash) VALUES ($0, $1)", salt, Hash(password, salt)));
        }

        void CheckPassword(string password) {
            List<object[]> rows = Query(new Sql("SELECT salt, hash FROM " + Quote(PasswordTable)));
            if (rows.Count != 1 || !CryptographicOperations.FixedTimeEquals((byte[])rows[0][1], Hash(password, (byte[])rows[0][0])))
                throw new UnauthorizedAccessException("The password of the database is wrong.");
        }

        static byte[] Hash(string password, byte[] salt) {
            return Rfc2898DeriveBytes.Pbkdf2(password ?? string.Empty, salt, 100000, HashAlgorithmName.SHA256, 32);
        }

        void InTransaction(Action work) {
            transaction = Open().BeginTransaction();
            try {
                work();
                transaction.Commit();
            } finally {
                transaction.Dispose();
                transaction = null;
            }
        }

        SqliteConnection Open() {
            if (connection == null)
                throw new ObjectDisposedException(nameof(IVistaDBDatabase), "The database is closed.");
            return connection;
        }

        SqliteCommand Command(Sql sql) {
            SqliteCommand command = Open().CreateCommand();
            command.Transaction = transaction;
            command.CommandText = sql.ToString();
            for (int i = 0; i < sql.Args.Count; i++)
                command.Parameters.AddWithValue("$" + i, sql.Args[i] ?? DBNull.Value);
            return command;
        }

        internal void Execute(Sql sql) {
            using (SqliteCommand command = Command(sql))
                command.ExecuteNonQuery();
        }

        internal object Scalar(Sql sql) {
            using (SqliteCommand command = Command(sql))
                return command.ExecuteScalar();
        }

        internal List<object[]> Query(Sql sql) {
            List<object[]> rows = new List<object[]>();
            using (SqliteCommand command = Command(sql))
            using (SqliteDataReader reader = command.ExecuteReader()) {
                while (reader.Read()) {
                    object[] row = new object[reader.FieldCount];
                    reader.GetValues(row);
                    rows.Add(row);
                }
            }
            return rows;
        }

        internal static string Quote(string name) {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }
    }

    /// <summary>
    /// SQL text with its values, which it names $0, $1, ... in the order they are added.
    /// </summary>
    sealed class Sql {
        readonly StringBuilder text = new StringBuilder();
        internal readonly List<object> Args = new List<object>();

        internal Sql(string text, params object[] args) {
            this.text.Append(text);
            Args.AddRange(args);
        }

        internal Sql Add(string part) {
            text.Append(part);
            return this;
        }

        internal Sql Value(object value) {
            Args.Add(value);
            text.Append("$" + (Args.Count - 1));
            return this;
        }

        public override string ToString() {
            return text.ToString();
        }
    }
}

// Replaces the VistaDB engine's reading of filter expressions and index keys. A filter becomes a SQL condition
// whose names must be the table's columns and whose literals become parameters; a key becomes one value per
// index column, of that column's type.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace VistaDB.DDA {
    static class Expressions {
        static readonly Regex Token = new Regex(@"\G\s*(?:'(?<text>(?:[^']|'')*)'|(?<number>-?\d+(?:\.\d+)?)|\[(?<column>[^\]]+)\]|(?<word>[A-Za-z_]\w*)|(?<op><>|!=|<=|>=|[=<>()]))");
        static readonly HashSet<string> Keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "AND", "OR", "NOT", "LIKE", "IS", "NULL" };

        /// <summary>
        /// The filter as pieces of SQL (strings) and values (Literal), see IVistaDBTable.SetFilter.
        /// </summary>
        internal static List<object> TranslateFilter(string expression, TableSchema schema) {
            List<object> parts = new List<object>();
            string text = expression.TrimEnd();
            for (int at = 0; at < text.Length; ) {
                Match token = Token.Match(text, at);
                if (!token.Success)
                    throw new FormatException("The filter cannot be read from position " + at + ": " + expression);
                string word = token.Groups["word"].Value;
                if (token.Groups["text"].Success)
                    parts.Add(new Literal(token.Groups["text"].Value.Replace("''", "'")));
                else if (token.Groups["number"].Success)
                    parts.Add(new Literal(token.Groups["number"].Value.Contains('.') ? double.Parse(token.Groups["number"].Value, CultureInfo.InvariantCulture) : long.Parse(token.Groups["number"].Value, CultureInfo.InvariantCulture)));
                else if (token.Groups["op"].Success)
                    parts.Add(" " + (token.Groups["op"].Value == "!=" ? "<>" : token.Groups["op"].Value) + " ");
                else if (Keywords.Contains(word))
                    parts.Add(" " + word.ToUpperInvariant() + " ");
                else
                    parts.Add(SqliteDatabase.Quote(schema.Get(token.Groups["column"].Success ? token.Groups["column"].Value : word).Name));
                at += token.Length;
            }
            return parts;
        }

        internal static void Emit(Sql sql, List<object> parts) {
            foreach (object part in parts) {
                if (part is Literal literal)
                    sql.Value(literal.Value);
                else
                    sql.Add((string)part);
            }
        }

        /// <summary>
        /// The values of a key such as "'Smith';42" for the first columns of an index.
        /// </summary>
        internal static object[] ParseKey(string key, string[] columns, TableSchema schema) {
            List<string> parts = SplitKey(key);
            if (parts.Count > columns.Length)
                throw new ArgumentException("The key has more values than the index has columns: " + key);
            object[] values = new object[parts.Count];
            for (int i = 0; i < values.Length; i++) {
                VistaDBType type = schema.Get(columns[i]).Type;
                switch (type) {
                    case VistaDBType.NVarChar:
                        values[i] = parts[i];
                        break;
                    case VistaDBType.Int:
                        values[i] = int.Parse(parts[i], CultureInfo.InvariantCulture);
                        break;
                    case VistaDBType.DateTime:
                        values[i] = SqliteTable.ToStored(DateTime.Parse(parts[i], CultureInfo.InvariantCulture));
                        break;
                    default:
                        throw new ArgumentException("A key holds no " + type + " value.");
                }
            }
            return values;
        }

        /// <summary>
        /// Splits at the ';' outside quotes, and takes a 'quoted' value without its quotes ('' being one quote).
        /// </summary>
        static List<string> SplitKey(string key) {
            List<string> parts = new List<string>();
            bool quoted = false;
            int start = 0;
            for (int i = 0; i <= key.Length; i++) {
                if (i < key.Length && key[i] == '\'') {
                    quoted = !quoted;
                } else if (i == key.Length || (key[i] == ';' && !quoted)) {
                    string part = key.Substring(start, i - start).Trim();
                    if (part.Length >= 2 && part[0] == '\'' && part[part.Length - 1] == '\'')
                        part = part.Substring(1, part.Length - 2).Replace("''", "'");
                    parts.Add(part);
                    start = i + 1;
                }
            }
            return parts;
        }

        /// <summary>
        /// Compares the first columns, taken together, with the key's values: (a, b) &gt;= ($0, $1).
        /// </summary>
        internal static void CompareKey(Sql sql, string[] columns, object[] values, string comparison) {
            sql.Add("(" + string.Join(", ", columns.Take(values.Length).Select(SqliteDatabase.Quote)) + ") " + comparison + " (");
            for (int i = 0; i < values.Length; i++)
                sql.Add(i > 0 ? ", " : "").Value(values[i]);
            sql.Add(")");
        }

        sealed record Literal(object Value);
    }
}

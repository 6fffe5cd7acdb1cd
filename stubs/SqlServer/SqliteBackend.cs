// Stand-in for Microsoft SQL Server: a TDS listener over SQLite. This part runs the statements:
// it rewrites the few T-SQL forms that SQLite lacks, executes them on the in-memory database and
// gives each result column a SQL Server type.

using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    #region Result model

    /// <summary>
    /// The SQL Server column types that the stand-in returns.
    /// </summary>
    internal enum SqlKind
    {
        Int,
        Bit,
        Float,
        Money,
        DateTime,
        NVarChar
    }

    /// <summary>
    /// One column of a result set.
    /// </summary>
    internal sealed class ResultColumn
    {
        public string Name;
        public SqlKind Kind;
        public bool Identity;
    }

    /// <summary>
    /// The outcome of one statement: columns and rows of a query, or only a row count.
    /// </summary>
    internal sealed class ResultSet
    {
        public List<ResultColumn> Columns;
        public List<object[]> Rows = new List<object[]>();
        public long RecordsAffected;
    }

    /// <summary>
    /// A failed statement, answered to the client as an ERROR token.
    /// </summary>
    internal sealed class SqlError : Exception
    {
        public SqlError(string message) : base(message)
        {
        }
    }

    #endregion

    /// <summary>
    /// The database: one SQLite connection, used by one statement at a time.
    /// </summary>
    internal sealed class SqliteBackend
    {
        #region Fields

        private const RegexOptions I = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;
        private const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        private readonly SqliteConnection connection;
        private readonly object gate = new object();

        #endregion

        #region Constructor

        /// <summary>
        /// Opens the in-memory database, registers the T-SQL functions and runs the script.
        /// </summary>
        /// <param name="script">SQLite script with the tables, views and sample rows.</param>
        public SqliteBackend(string script)
        {
            this.connection = new SqliteConnection("Data Source=:memory:");
            this.connection.Open();

            // GETDATE(), DATEDIFF(d, a, b) and CONVERT(nvarchar, x, 20): the unit and type words
            // arrive as text (see Rewrite).
            this.connection.CreateFunction("GETDATE", () => DateTime.Now.ToString(DateFormat, CultureInfo.InvariantCulture), false);
            this.connection.CreateFunction<string, object, object, object>("DATEDIFF", (unit, a, b) =>
                ParseDate(a) is DateTime from && ParseDate(b) is DateTime to ? (object)(long)(to.Date - from.Date).TotalDays : null, true);
            this.connection.CreateFunction<string, object, object, object>("CONVERT", (type, x, style) =>
                ParseDate(x) is DateTime date ? date.ToString(DateFormat, CultureInfo.InvariantCulture) : x, true);

            // SQL Server's default collation ignores case: text columns of the tables are made
            // NOCASE so that filters on codes match as they would there.
            script = Regex.Replace(script, @"CREATE\s+TABLE[^;]*;", m => Regex.Replace(m.Value,
                @"\b(n?varchar\s*\(\s*(\d+|max)\s*\)|n?char\s*\(\s*\d+\s*\)|n?text\b)", "$1 COLLATE NOCASE", I), I);

            using (SqliteCommand command = this.connection.CreateCommand())
            {
                command.CommandText = script;
                command.ExecuteNonQuery();
            }
        }

        #endregion

        #region Execution

        /// <summary>
        /// Runs a T-SQL batch or statement and returns its result sets.
        /// </summary>
        /// <param name="tsql">Statement text as the client sent it.</param>
        /// <param name="parameters">Named values (@p0 ...) of a parameterised command, or null.</param>
        /// <param name="schemaOnly">Set when the batch asks for metadata only (SET FMTONLY ON).</param>
        public List<ResultSet> Execute(string tsql, IList<KeyValuePair<string, object>> parameters, out bool schemaOnly)
        {
            string sql = Rewrite(tsql, out schemaOnly);
            List<ResultSet> results = new List<ResultSet>();
            if (sql.Trim().Trim(';').Trim().Length == 0)
            {
                return results;
            }

            lock (this.gate)
            {
                try
                {
                    // With FMTONLY nothing may change: the statements run inside a transaction
                    // that is rolled back.
                    using (SqliteTransaction transaction = schemaOnly ? this.connection.BeginTransaction() : null)
                    using (SqliteCommand command = this.connection.CreateCommand())
                    {
                        command.Transaction = transaction;
                        command.CommandText = sql;
                        foreach (KeyValuePair<string, object> parameter in parameters ?? new KeyValuePair<string, object>[0])
                        {
                            if (sql.IndexOf(parameter.Key, StringComparison.OrdinalIgnoreCase) >= 0)
                            {
                                command.Parameters.AddWithValue(parameter.Key, ToSqliteValue(parameter.Value));
                            }
                        }

                        using (SqliteDataReader reader = command.ExecuteReader())
                        {
                            do
                            {
                                if (reader.FieldCount > 0)
                                {
                                    results.Add(ReadResult(reader));
                                }
                            }
                            while (reader.NextResult());

                            if (results.Count == 0)
                            {
                                results.Add(new ResultSet { RecordsAffected = Math.Max(0, reader.RecordsAffected) });
                            }
                        }

                        transaction?.Rollback();
                    }
                }
                catch (Exception ex) when (ex is SqliteException || ex is InvalidOperationException)
                {
                    // InvalidOperationException: for instance the text names a parameter that was not sent.
                    throw new SqlError(ex.Message);
                }
            }

            return results;
        }

        /// <summary>
        /// Reads the current result of the reader with its SQL Server column types.
        /// </summary>
        private static ResultSet ReadResult(SqliteDataReader reader)
        {
            int count = reader.FieldCount;
            ResultSet result = new ResultSet { Columns = new List<ResultColumn>() };
            DataTable schema = reader.GetSchemaTable();
            string[] declared = new string[count];
            for (int i = 0; i < count; i++)
            {
                // The declared type, else the storage class of the first row's value.
                declared[i] = reader.GetDataTypeName(i).ToLowerInvariant();
                result.Columns.Add(new ResultColumn
                {
                    Name = reader.GetName(i),
                    // An INTEGER PRIMARY KEY of the source table is its identity column.
                    Identity = schema.Rows[i]["IsKey"] is bool key && key && declared[i] == "integer",
                });
            }

            while (reader.Read())
            {
                object[] row = new object[count];
                for (int i = 0; i < count; i++)
                {
                    row[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                }

                result.Rows.Add(row);
            }

            for (int i = 0; i < count; i++)
            {
                SqlKind kind = KindOf(declared[i], result.Rows, i);
                result.Columns[i].Kind = kind;
                foreach (object[] row in result.Rows)
                {
                    row[i] = ConvertValue(row[i], kind);
                }
            }

            return result;
        }

        #endregion

        #region Column types

        /// <summary>
        /// The column's type from its declared type (int, bit, money, float, datetime,
        /// nvarchar(n) ...); for an expression, whose type SQLite gives only as the storage class
        /// of a value, from its values: numbers give int or float (blank or numeric text does not
        /// change that, as T-SQL converts it to the number type), any other text nvarchar.
        /// </summary>
        private static SqlKind KindOf(string decl, List<object[]> rows, int index)
        {
            if (decl == "integer" || decl == "real" || decl == "text" || decl == "blob" || decl.Length == 0)
            {
                bool anyNumber = false;
                bool anyReal = decl == "real";
                foreach (object[] row in rows)
                {
                    object value = row[index];
                    string text = value as string;
                    if (text != null && text.Trim().Length == 0)
                    {
                        continue;
                    }

                    if (text != null && !double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out _))
                    {
                        return SqlKind.NVarChar;
                    }

                    anyNumber |= value != null;
                    anyReal |= value is double || (text != null && text.IndexOfAny(new[] { '.', 'e', 'E' }) >= 0);
                }

                return anyReal ? SqlKind.Float : anyNumber || decl == "integer" ? SqlKind.Int : SqlKind.NVarChar;
            }

            return decl.Contains("char") || decl.Contains("text") ? SqlKind.NVarChar
                : decl.Contains("int") ? SqlKind.Int
                : decl.StartsWith("bit") ? SqlKind.Bit
                : decl.Contains("money") ? SqlKind.Money
                : decl.Contains("float") ? SqlKind.Float
                : decl.Contains("date") ? SqlKind.DateTime
                : SqlKind.NVarChar;
        }

        /// <summary>
        /// Converts a SQLite value (long, double, string) to the .NET value of the kind: int, bool,
        /// double, decimal, DateTime or string (blank text is 0 in a number column); null when it
        /// does not convert.
        /// </summary>
        private static object ConvertValue(object value, SqlKind kind)
        {
            if (value == null)
            {
                return null;
            }

            if (kind != SqlKind.NVarChar && kind != SqlKind.DateTime && value is string blank && blank.Trim().Length == 0)
            {
                value = 0L;
            }

            try
            {
                switch (kind)
                {
                    case SqlKind.Int:
                        return Convert.ToInt32(value, CultureInfo.InvariantCulture);
                    case SqlKind.Bit:
                        return Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0;
                    case SqlKind.Float:
                        // SQLite's double arithmetic leaves noise such as 5.7E-14 where SQL
                        // Server's money arithmetic gives 0: snap to 4 places.
                        double real = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                        double snapped = Math.Round(real, 4);
                        return Math.Abs(real - snapped) < 1e-9 ? snapped : real;
                    case SqlKind.Money:
                        return Math.Round(Convert.ToDecimal(value, CultureInfo.InvariantCulture), 4);
                    case SqlKind.DateTime:
                        return ParseDate(value);
                    default:
                        return value is double floating ? floating.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
                }
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                return null;
            }
        }

        /// <summary>
        /// Turns a parameter value into what SQLite compares like the stored columns: dates as
        /// 'yyyy-MM-dd HH:mm:ss' text, decimals as doubles, booleans as 0/1.
        /// </summary>
        private static object ToSqliteValue(object value)
        {
            switch (value)
            {
                case null:
                    return DBNull.Value;
                case DateTime date:
                    return date.ToString(DateFormat, CultureInfo.InvariantCulture);
                case decimal amount:
                    return (double)amount;
                case bool flag:
                    return flag ? 1 : 0;
                default:
                    return value;
            }
        }

        /// <summary>
        /// Reads a stored date ('yyyy-MM-dd[ HH:mm:ss]' text); null when it is not one.
        /// </summary>
        private static DateTime? ParseDate(object value)
        {
            if (value is string text && Regex.IsMatch(text, @"^\d{4}-\d{2}-\d{2}") && DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
            {
                return date;
            }

            return null;
        }

        #endregion

        #region T-SQL rewriting

        /// <summary>
        /// Rewrites the T-SQL forms that SQLite lacks: SET options (FMTONLY sets schemaOnly),
        /// table hints WITH(NOLOCK), ISNULL, the unit word of DATEDIFF and the type word of
        /// CONVERT (made text for the functions registered above), and '+' joining a string
        /// literal (made '||'). String literals are set aside first so that none of this
        /// touches them.
        /// </summary>
        /// <param name="tsql">The client's text.</param>
        /// <param name="schemaOnly">True when the text turns SET FMTONLY ON.</param>
        /// <returns>SQLite text.</returns>
        public static string Rewrite(string tsql, out bool schemaOnly)
        {
            List<string> literals = new List<string>();
            string text = Regex.Replace(tsql, @"'(?:[^']|'')*'", m =>
            {
                literals.Add(m.Value);
                return "\u0001" + (literals.Count - 1).ToString(CultureInfo.InvariantCulture) + "\u0002";
            });

            schemaOnly = Regex.IsMatch(text, @"\bSET\s+FMTONLY\s+ON\b", I);
            text = Regex.Replace(text, @"\bSET\s+\w+\s+(ON|OFF)\b\s*;?", " ", I);
            text = Regex.Replace(text, @"(\bWITH\s*)?\(\s*NOLOCK\s*\)", " ", I);
            text = Regex.Replace(text, @"\bISNULL\s*\(", "IFNULL(", I);
            text = Regex.Replace(text, @"\b(DATEDIFF|CONVERT)\s*\(\s*(\w+)\s*,", "$1('$2',", I);
            text = Regex.Replace(text, @"\+(?=\s*\u0001)|(?<=\u0002\s*)\+", "||");

            return Regex.Replace(text, "\u0001(\\d+)\u0002", m => literals[int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)]);
        }

        #endregion
    }
}

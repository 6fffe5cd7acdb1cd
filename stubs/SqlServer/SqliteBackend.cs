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
        BigInt,
        Bit,
        Float,
        Money,
        Decimal,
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
        public byte Precision;
        public byte Scale;
        public bool Identity;
        /// <summary>True when some value is longer than 4000 characters (sent as nvarchar(max)).</summary>
        public bool Long;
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
        public SqlError(int number, string message) : base(message)
        {
            this.Number = number;
        }

        public int Number { get; }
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
            this.RegisterFunctions();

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
                        if (parameters != null)
                        {
                            foreach (KeyValuePair<string, object> parameter in parameters)
                            {
                                string name = parameter.Key.StartsWith("@") ? parameter.Key : "@" + parameter.Key;
                                if (sql.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0)
                                {
                                    command.Parameters.AddWithValue(name, ToSqliteValue(parameter.Value));
                                }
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
                catch (SqliteException ex)
                {
                    throw new SqlError(ErrorNumber(ex.Message), ex.Message);
                }
                catch (InvalidOperationException ex)
                {
                    // Raised for instance when the text names a parameter that was not sent.
                    throw new SqlError(137, ex.Message);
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
            string[] declared = new string[count];

            DataTable schema = null;
            try
            {
                schema = reader.GetSchemaTable();
            }
            catch (Exception)
            {
                // Without column metadata no column is marked as identity.
            }

            for (int i = 0; i < count; i++)
            {
                declared[i] = reader.GetDataTypeName(i);
                bool isKey = schema != null && schema.Rows[i]["IsKey"] is bool key && key;
                result.Columns.Add(new ResultColumn
                {
                    Name = reader.GetName(i),
                    // An INTEGER PRIMARY KEY of the source table is its identity column.
                    Identity = isKey && string.Equals(declared[i], "INTEGER", StringComparison.OrdinalIgnoreCase),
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
                SetColumnType(result.Columns[i], declared[i], result.Rows, i);
            }

            return result;
        }

        #endregion

        #region Column types

        /// <summary>
        /// Picks the column's type from its declared type, or from its values when it is an
        /// expression (SQLite then reports only the storage class of a value), and converts the
        /// values to it.
        /// </summary>
        private static void SetColumnType(ResultColumn column, string declared, List<object[]> rows, int index)
        {
            string decl = (declared ?? string.Empty).ToLowerInvariant();
            bool storageClass = decl == "integer" || decl == "real" || decl == "text" || decl == "blob" || decl.Length == 0;

            if (!storageClass)
            {
                column.Kind = KindOfDeclared(decl, out column.Precision, out column.Scale);
            }
            else
            {
                column.Kind = KindOfValues(rows, index, decl);
            }

            foreach (object[] row in rows)
            {
                row[index] = ConvertValue(row[index], column.Kind, column.Scale);
            }

            if (column.Kind == SqlKind.Int)
            {
                foreach (object[] row in rows)
                {
                    if (row[index] is long)
                    {
                        column.Kind = SqlKind.BigInt;
                    }
                }
            }

            if (column.Kind == SqlKind.NVarChar)
            {
                foreach (object[] row in rows)
                {
                    if (row[index] is string text && text.Length > 4000)
                    {
                        column.Long = true;
                    }
                }
            }
        }

        /// <summary>
        /// Maps a declared column type (int, money, nvarchar(30), datetime ...) to a SQL Server type.
        /// </summary>
        private static SqlKind KindOfDeclared(string decl, out byte precision, out byte scale)
        {
            precision = 0;
            scale = 0;
            if (decl.Contains("char") || decl.Contains("text") || decl.Contains("clob"))
            {
                return SqlKind.NVarChar;
            }

            if (decl.StartsWith("bigint"))
            {
                return SqlKind.BigInt;
            }

            if (decl.Contains("int"))
            {
                return SqlKind.Int;
            }

            if (decl.StartsWith("bit") || decl.StartsWith("bool"))
            {
                return SqlKind.Bit;
            }

            if (decl.Contains("money"))
            {
                return SqlKind.Money;
            }

            if (decl.StartsWith("decimal") || decl.StartsWith("numeric"))
            {
                Match m = Regex.Match(decl, @"\(\s*(\d+)\s*(?:,\s*(\d+)\s*)?\)");
                precision = m.Success ? byte.Parse(m.Groups[1].Value) : (byte)18;
                scale = m.Success && m.Groups[2].Success ? byte.Parse(m.Groups[2].Value) : (byte)(m.Success ? 0 : 4);
                precision = Math.Min(precision, (byte)38);
                return SqlKind.Decimal;
            }

            if (decl.Contains("float") || decl.Contains("real") || decl.Contains("double"))
            {
                return SqlKind.Float;
            }

            if (decl.Contains("date") || decl.Contains("time"))
            {
                return SqlKind.DateTime;
            }

            return SqlKind.NVarChar;
        }

        /// <summary>
        /// Picks a type for an expression from its values: numbers give int or float (text that is
        /// blank or a number does not change that, as T-SQL converts it to the number type); any
        /// other text gives nvarchar.
        /// </summary>
        private static SqlKind KindOfValues(List<object[]> rows, int index, string storageClass)
        {
            bool anyNumber = false;
            bool anyReal = false;
            bool anyText = false;
            foreach (object[] row in rows)
            {
                object value = row[index];
                if (value is long)
                {
                    anyNumber = true;
                }
                else if (value is double)
                {
                    anyNumber = true;
                    anyReal = true;
                }
                else if (value is string text)
                {
                    if (text.Trim().Length == 0)
                    {
                        continue;
                    }

                    if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out _))
                    {
                        anyText = true;
                    }
                    else
                    {
                        anyReal |= text.Contains('.') || text.Contains('e') || text.Contains('E');
                    }
                }
                else if (value != null)
                {
                    anyText = true;
                }
            }

            if (anyNumber && !anyText)
            {
                return anyReal ? SqlKind.Float : SqlKind.Int;
            }

            if (!anyNumber && !anyText)
            {
                // No values to go by: the storage class of the (absent) first row decides.
                return storageClass == "integer" ? SqlKind.Int : storageClass == "real" ? SqlKind.Float : SqlKind.NVarChar;
            }

            return SqlKind.NVarChar;
        }

        /// <summary>
        /// Converts a SQLite value (long, double, string, byte[]) to the .NET value of the kind:
        /// int or long, bool, double, decimal, DateTime or string; null when it does not convert.
        /// </summary>
        private static object ConvertValue(object value, SqlKind kind, byte scale)
        {
            if (value == null)
            {
                return null;
            }

            string text = value as string;
            try
            {
                switch (kind)
                {
                    case SqlKind.Int:
                    case SqlKind.BigInt:
                        long number;
                        if (text != null)
                        {
                            if (text.Trim().Length == 0)
                            {
                                number = 0;
                            }
                            else if (!long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                            {
                                return null;
                            }
                        }
                        else
                        {
                            number = Convert.ToInt64(value, CultureInfo.InvariantCulture);
                        }

                        if (kind == SqlKind.Int && number >= int.MinValue && number <= int.MaxValue)
                        {
                            return (int)number;
                        }

                        return number;
                    case SqlKind.Bit:
                        if (text != null)
                        {
                            return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
                        }

                        return Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0;
                    case SqlKind.Float:
                        if (text != null && text.Trim().Length == 0)
                        {
                            return 0d;
                        }

                        // Sums of amounts come out of SQLite's double arithmetic with noise such
                        // as 5.7E-14 where SQL Server's money arithmetic gives 0: snap to 4 places.
                        double real = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                        double snapped = Math.Round(real, 4);
                        return Math.Abs(real - snapped) < 1e-9 ? snapped : real;
                    case SqlKind.Money:
                    case SqlKind.Decimal:
                        if (text != null && text.Trim().Length == 0)
                        {
                            return 0m;
                        }

                        decimal amount = Convert.ToDecimal(value, CultureInfo.InvariantCulture);
                        return Math.Round(amount, kind == SqlKind.Money ? 4 : scale);
                    case SqlKind.DateTime:
                        if (text != null && DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
                        {
                            return date;
                        }

                        return null;
                    default:
                        if (value is double floating)
                        {
                            return floating.ToString("R", CultureInfo.InvariantCulture);
                        }

                        if (value is byte[] bytes)
                        {
                            return "0x" + Convert.ToHexString(bytes);
                        }

                        return Convert.ToString(value, CultureInfo.InvariantCulture);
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
                case DateTimeOffset offset:
                    return offset.LocalDateTime.ToString(DateFormat, CultureInfo.InvariantCulture);
                case TimeSpan time:
                    return time.ToString(@"hh\:mm\:ss", CultureInfo.InvariantCulture);
                case decimal amount:
                    return (double)amount;
                case bool flag:
                    return flag ? 1 : 0;
                case Guid guid:
                    return guid.ToString().ToUpperInvariant();
                default:
                    return value;
            }
        }

        /// <summary>
        /// SQL Server error numbers for the usual SQLite messages.
        /// </summary>
        private static int ErrorNumber(string message)
        {
            if (message.Contains("syntax error") || message.Contains("incomplete input"))
            {
                return 102;
            }

            if (message.Contains("no such table"))
            {
                return 208;
            }

            if (message.Contains("no such column") || message.Contains("ambiguous column"))
            {
                return 207;
            }

            if (message.Contains("no such function"))
            {
                return 195;
            }

            return 50000;
        }

        #endregion

        #region T-SQL rewriting

        /// <summary>
        /// Rewrites the T-SQL forms that SQLite lacks: SET options (FMTONLY sets schemaOnly),
        /// table hints WITH(NOLOCK), the dbo. schema, N'..' literals, ISNULL, the unit word of
        /// DATEDIFF/DATEADD/DATEPART and the type word of CONVERT (made text for the functions
        /// registered below), '+' joining a string literal (made '||'), and SELECT TOP n (made
        /// LIMIT n). String literals are set aside first so that none of this touches them.
        /// </summary>
        /// <param name="tsql">The client's text.</param>
        /// <param name="schemaOnly">True when the text turns SET FMTONLY ON.</param>
        /// <returns>SQLite text.</returns>
        public static string Rewrite(string tsql, out bool schemaOnly)
        {
            List<string> literals = new List<string>();
            string text = Regex.Replace(tsql, @"--[^\n]*|/\*.*?\*/|'(?:[^']|'')*'", m =>
            {
                if (m.Value[0] != '\'')
                {
                    return " ";
                }

                literals.Add(m.Value);
                return "\u0001" + (literals.Count - 1).ToString(CultureInfo.InvariantCulture) + "\u0002";
            }, RegexOptions.Singleline);

            schemaOnly = Regex.IsMatch(text, @"\bSET\s+FMTONLY\s+ON\b", I);
            text = Regex.Replace(text, @"\bSET\s+\w+\s+(ON|OFF)\b\s*;?", " ", I);
            text = Regex.Replace(text, @"\bSET\s+(TRANSACTION\s+ISOLATION\s+LEVEL\s+(READ\s+\w+|REPEATABLE\s+READ|SNAPSHOT|SERIALIZABLE)|TEXTSIZE\s+-?\d+|LOCK_TIMEOUT\s+-?\d+|DATEFORMAT\s+\w+|LANGUAGE\s+\w+)\s*;?", " ", I);

            text = Regex.Replace(text, @"(\bWITH\s*)?\(\s*NOLOCK\s*\)", " ", I);
            text = Regex.Replace(text, @"(?<![\w\]])\[?dbo\]?\s*\.\s*(?=[\[\w])", string.Empty, I);
            text = Regex.Replace(text, @"(?<![\w@#$\]])[Nn](?=\u0001)", string.Empty);
            text = Regex.Replace(text, @"\bISNULL\s*\(", "IFNULL(", I);
            text = Regex.Replace(text, @"\b(DATEDIFF|DATEADD|DATEPART)\s*\(\s*(\w+)\s*,", m => m.Groups[1].Value + "('" + m.Groups[2].Value + "',", I);
            text = Regex.Replace(text, @"\bCONVERT\s*\(\s*(\w+)(\s*\(\s*(\d+|max)\s*(,\s*\d+\s*)?\))?\s*,", m => "CONVERT('" + m.Groups[1].Value + "',", I);
            text = Regex.Replace(text, @"\+(?=\s*\u0001)", "||");
            text = Regex.Replace(text, @"(?<=\u0002\s*)\+", "||");
            text = RewriteTop(text);

            return Regex.Replace(text, "\u0001(\\d+)\u0002", m => literals[int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)]);
        }

        /// <summary>
        /// Turns "SELECT [DISTINCT] TOP n ..." into "SELECT [DISTINCT] ... LIMIT n", the LIMIT going
        /// at the end of that SELECT (its closing parenthesis, a ';' or the end of the text).
        /// </summary>
        private static string RewriteTop(string text)
        {
            Regex top = new Regex(@"\bSELECT(\s+DISTINCT)?\s+TOP\s*\(?\s*(\d+)\s*\)?(\s+PERCENT)?", I);
            Match m;
            while ((m = top.Match(text)).Success)
            {
                int depth = 0;
                int end = text.Length;
                for (int i = m.Index + m.Length; i < text.Length; i++)
                {
                    char c = text[i];
                    if (c == '(')
                    {
                        depth++;
                    }
                    else if (c == ')' && depth-- == 0)
                    {
                        end = i;
                        break;
                    }
                    else if (c == ';' && depth == 0)
                    {
                        end = i;
                        break;
                    }
                }

                text = text.Substring(0, end) + " LIMIT " + m.Groups[2].Value + " " + text.Substring(end);
                text = text.Substring(0, m.Index) + "SELECT" + m.Groups[1].Value + " " + text.Substring(m.Index + m.Length);
            }

            return text;
        }

        #endregion

        #region T-SQL functions

        /// <summary>
        /// Registers GETDATE, DATEDIFF, DATEADD, DATEPART, CONVERT and LEN on the connection.
        /// </summary>
        private void RegisterFunctions()
        {
            this.connection.CreateFunction("GETDATE", () => DateTime.Now.ToString(DateFormat, CultureInfo.InvariantCulture), false);
            this.connection.CreateFunction<string, object, object, object>("DATEDIFF", (unit, a, b) =>
            {
                DateTime? from = ParseDate(a);
                DateTime? to = ParseDate(b);
                return from.HasValue && to.HasValue ? DateDiff(unit, from.Value, to.Value) : null;
            }, true);
            this.connection.CreateFunction<string, object, object, object>("DATEADD", (unit, n, d) =>
            {
                DateTime? date = ParseDate(d);
                if (!date.HasValue || n == null || n is DBNull)
                {
                    return null;
                }

                return DateAdd(unit, Convert.ToDouble(n, CultureInfo.InvariantCulture), date.Value).ToString(DateFormat, CultureInfo.InvariantCulture);
            }, true);
            this.connection.CreateFunction<string, object, object>("DATEPART", (unit, d) =>
            {
                DateTime? date = ParseDate(d);
                return date.HasValue ? DatePart(unit, date.Value) : null;
            }, true);
            this.connection.CreateFunction<string, object, object>("CONVERT", (type, x) => ConvertFunction(type, x, null), true);
            this.connection.CreateFunction<string, object, object, object>("CONVERT", (type, x, style) => ConvertFunction(type, x, style), true);
            this.connection.CreateFunction<object, object>("LEN", x => x == null || x is DBNull ? null : (object)(long)Convert.ToString(x, CultureInfo.InvariantCulture).TrimEnd(' ').Length, true);
        }

        /// <summary>
        /// Reads a stored date ('yyyy-MM-dd[ HH:mm:ss]' text); null when it is not one.
        /// </summary>
        private static DateTime? ParseDate(object value)
        {
            if (value is string text && DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
            {
                return date;
            }

            return null;
        }

        /// <summary>
        /// DATEDIFF: the number of unit boundaries crossed from a to b.
        /// </summary>
        private static object DateDiff(string unit, DateTime a, DateTime b)
        {
            long days = (long)(b.Date - a.Date).TotalDays;
            switch (unit.ToLowerInvariant())
            {
                case "year": case "yy": case "yyyy":
                    return (long)(b.Year - a.Year);
                case "quarter": case "qq": case "q":
                    return (long)((b.Year - a.Year) * 4 + (b.Month - 1) / 3 - (a.Month - 1) / 3);
                case "month": case "mm": case "m":
                    return (long)((b.Year - a.Year) * 12 + b.Month - a.Month);
                case "week": case "wk": case "ww":
                    return (long)((b.Date.AddDays(-(int)b.DayOfWeek) - a.Date.AddDays(-(int)a.DayOfWeek)).TotalDays / 7);
                case "hour": case "hh":
                    return days * 24 + b.Hour - a.Hour;
                case "minute": case "mi": case "n":
                    return (days * 24 + b.Hour - a.Hour) * 60 + b.Minute - a.Minute;
                case "second": case "ss": case "s":
                    return ((days * 24 + b.Hour - a.Hour) * 60 + b.Minute - a.Minute) * 60 + b.Second - a.Second;
                default:
                    return days;
            }
        }

        /// <summary>
        /// DATEADD: the date moved by n units.
        /// </summary>
        private static DateTime DateAdd(string unit, double n, DateTime date)
        {
            switch (unit.ToLowerInvariant())
            {
                case "year": case "yy": case "yyyy":
                    return date.AddYears((int)n);
                case "quarter": case "qq": case "q":
                    return date.AddMonths(3 * (int)n);
                case "month": case "mm": case "m":
                    return date.AddMonths((int)n);
                case "week": case "wk": case "ww":
                    return date.AddDays(7 * (int)n);
                case "hour": case "hh":
                    return date.AddHours((int)n);
                case "minute": case "mi": case "n":
                    return date.AddMinutes((int)n);
                case "second": case "ss": case "s":
                    return date.AddSeconds((int)n);
                default:
                    return date.AddDays((int)n);
            }
        }

        /// <summary>
        /// DATEPART: one field of the date.
        /// </summary>
        private static object DatePart(string unit, DateTime date)
        {
            switch (unit.ToLowerInvariant())
            {
                case "year": case "yy": case "yyyy":
                    return (long)date.Year;
                case "quarter": case "qq": case "q":
                    return (long)((date.Month - 1) / 3 + 1);
                case "month": case "mm": case "m":
                    return (long)date.Month;
                case "dayofyear": case "dy": case "y":
                    return (long)date.DayOfYear;
                case "weekday": case "dw":
                    return (long)date.DayOfWeek + 1;
                case "hour": case "hh":
                    return (long)date.Hour;
                case "minute": case "mi": case "n":
                    return (long)date.Minute;
                case "second": case "ss": case "s":
                    return (long)date.Second;
                default:
                    return (long)date.Day;
            }
        }

        /// <summary>
        /// CONVERT(type, x[, style]): to text (dates in the style's layout, 20/120 being
        /// 'yyyy-MM-dd HH:mm:ss'), to a number, or to a date.
        /// </summary>
        private static object ConvertFunction(string type, object x, object style)
        {
            if (x == null || x is DBNull)
            {
                return null;
            }

            string t = type.ToLowerInvariant();
            if (t.Contains("char") || t.Contains("text"))
            {
                DateTime? date = x is string s && Regex.IsMatch(s, @"^\d{4}-\d{2}-\d{2}") ? ParseDate(x) : null;
                if (!date.HasValue)
                {
                    return x is double d ? d.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(x, CultureInfo.InvariantCulture);
                }

                int code = style == null || style is DBNull ? 0 : Convert.ToInt32(style, CultureInfo.InvariantCulture);
                string layout;
                switch (code)
                {
                    case 1: layout = "MM/dd/yy"; break;
                    case 101: layout = "MM/dd/yyyy"; break;
                    case 3: layout = "dd/MM/yy"; break;
                    case 103: layout = "dd/MM/yyyy"; break;
                    case 104: layout = "dd.MM.yyyy"; break;
                    case 108: layout = "HH:mm:ss"; break;
                    case 112: layout = "yyyyMMdd"; break;
                    case 23: layout = "yyyy-MM-dd"; break;
                    case 21: case 121: layout = "yyyy-MM-dd HH:mm:ss.fff"; break;
                    case 126: layout = "yyyy-MM-ddTHH:mm:ss"; break;
                    case 0: case 100: layout = "MMM d yyyy h:mmtt"; break;
                    default: layout = DateFormat; break;
                }

                return date.Value.ToString(layout, CultureInfo.InvariantCulture);
            }

            if (t.Contains("int") || t == "bit")
            {
                return Convert.ToInt64(Convert.ToDouble(x, CultureInfo.InvariantCulture));
            }

            if (t.Contains("date") || t.Contains("time"))
            {
                DateTime? date = ParseDate(x);
                return date.HasValue ? date.Value.ToString(DateFormat, CultureInfo.InvariantCulture) : null;
            }

            return Convert.ToDouble(x, CultureInfo.InvariantCulture);
        }

        #endregion
    }
}

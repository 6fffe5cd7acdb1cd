using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using MELDADEX.POP.BO;
using MELDADEX.RMSPOP.Common;
using MELDADEX.RMSPOP.DB;

namespace MELDADEX.POP.DB.SQL
{
    /// <summary>
    /// Reads the rows of a report view from the database of the session.
    /// </summary>
    public class SqlSelect
    {
        #region Variables
        private readonly BusinessRule m_br;

        /// <summary>
        /// An ORDER BY keyword pair (whole words, any case and spacing).
        /// </summary>
        private static readonly Regex s_rxOrderBy = new Regex(@"\bORDER\s+BY\b", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        #endregion

        #region Constructors
        /// <summary>
        /// Reading for the session of <paramref name="br"/>.
        /// </summary>
        public SqlSelect(BusinessRule br)
        {
            this.m_br = br;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Runs the query of <paramref name="view"/> (see BuildCommand) on the session's connection
        /// string and adds its rows to the first table of <paramref name="storage"/> (made when the
        /// data set has none); the table's columns are made from the result when it has none.
        /// </summary>
        public void FillReport(DataSet storage, rrTableView view)
        {
            if (storage == null)
            {
                throw new ArgumentNullException("storage");
            }
            if (storage.Tables.Count == 0)
            {
                storage.Tables.Add(new DataTable("Table"));
            }
            using (SqlConnection conn = new SqlConnection(((SessionRMS)this.m_br.Session).ConnectionString))
            using (SqlCommand cmd = BuildCommand(view))
            using (SqlDataAdapter da = new SqlDataAdapter(cmd))
            {
                cmd.Connection = conn;
                // The adapter opens and closes the connection.
                da.Fill(storage.Tables[0]);
            }
        }

        /// <summary>
        /// Builds the command of a view:
        /// <c>SELECT &lt;Query.Text&gt; WHERE (&lt;Query.Filters&gt;) AND (&lt;SystFilters&gt;) AND
        /// (&lt;UserFilters&gt;) ORDER BY &lt;SortColumn&gt;</c>.
        /// Empty parts are left out (no WHERE when all three are empty, no ORDER BY when SortColumn
        /// is blank). A query text ending in its own ORDER BY (outside brackets, as the custom
        /// reports' "* From(select ...)A order by x") keeps that clause last, after the WHERE, and
        /// SortColumn is then not used. Conditions whose value is not set (null, DBNull, blank text)
        /// are left out. Each value is a parameter @p0, @p1, ... ; a condition compares its
        /// column's Expression:
        /// <list type="bullet">
        /// <item>_Equal: expr = @p; _NotEqual: expr &lt;&gt; @p; _From: expr &gt;= @p; _To: expr &lt;= @p;
        /// _Range: expr &gt;= @p0 AND expr &lt;= @p1 (a range with one bound set is a _From or a _To).</item>
        /// <item>_Like: expr LIKE @p; a value without '%' is searched anywhere in the column
        /// (%value%), a value with '%' is used as the user wrote it.</item>
        /// <item>Date and DateTime columns with a DateTime value compare whole days: the lower
        /// bound is the day's midnight and the upper bound is exclusive midnight of the next day
        /// (_To: expr &lt; @p with @p = value.Date.AddDays(1); _Range: expr &gt;= @p0 AND expr &lt; @p1;
        /// _Equal: the day; _NotEqual: outside the day), so "between a month ago and today"
        /// includes the rows of today whatever their time of day.</item>
        /// <item>A text value of a Number, Money, Qty, Date or DateTime column is converted to that
        /// type when it reads as one (current culture, else invariant).</item>
        /// </list>
        /// </summary>
        internal static SqlCommand BuildCommand(rrTableView view)
        {
            if (view == null || view.Query == null || string.IsNullOrEmpty(view.Query.Text))
            {
                throw new ArgumentException("The view has no query.", "view");
            }
            SqlCommand cmd = new SqlCommand();

            // Split off the query's own trailing ORDER BY.
            string strText = view.Query.Text;
            string strOrderBy = null;
            int iOrderBy = FindTrailingOrderBy(strText);
            if (iOrderBy >= 0)
            {
                strOrderBy = strText.Substring(iOrderBy).Trim();
                strText = strText.Substring(0, iOrderBy);
            }

            // WHERE parts: fixed filter, system conditions, user conditions.
            List<string> lstParts = new List<string>();
            string strFilters = view.Query.Filters == null ? string.Empty : view.Query.Filters.Trim();
            if (strFilters.Length > 0)
            {
                lstParts.Add(IsOneGroup(strFilters) ? strFilters : "(" + strFilters + ")");
            }
            AddConditions(lstParts, view.SystFilters, cmd.Parameters);
            AddConditions(lstParts, view.UserFilters, cmd.Parameters);

            StringBuilder sb = new StringBuilder("SELECT ");
            strText = strText.Trim();
            sb.Append(strText);
            if (strText.Length > 0 && ScanDepths(strText)[strText.Length - 1] == c_iComment)
            {
                // The text ends in a -- comment: the clauses go on the next line.
                sb.Append('\n');
            }
            if (lstParts.Count > 0)
            {
                sb.Append(" WHERE ").Append(string.Join(" AND ", lstParts.ToArray()));
            }
            if (strOrderBy != null)
            {
                sb.Append(' ').Append(strOrderBy);
            }
            else if (!string.IsNullOrWhiteSpace(view.SortColumn))
            {
                sb.Append(" ORDER BY ").Append(view.SortColumn.Trim());
            }
            cmd.CommandText = sb.ToString();
            return cmd;
        }

        /// <summary>
        /// Adds to <paramref name="parts"/> one bracketed part holding the set conditions of
        /// <paramref name="conditions"/> joined by AND (nothing when none is set).
        /// </summary>
        private static void AddConditions(List<string> parts, rrFilterConditions conditions, SqlParameterCollection parameters)
        {
            if (conditions == null)
            {
                return;
            }
            List<string> lstSql = new List<string>();
            foreach (rrFilterCondition cond in conditions)
            {
                string strSql = ConditionSql(cond, parameters);
                if (strSql != null)
                {
                    lstSql.Add(strSql);
                }
            }
            if (lstSql.Count > 0)
            {
                parts.Add("(" + string.Join(" AND ", lstSql.ToArray()) + ")");
            }
        }

        /// <summary>
        /// SQL of one condition with its values added as parameters; null when its value is not set.
        /// </summary>
        private static string ConditionSql(rrFilterCondition cond, SqlParameterCollection parameters)
        {
            if (cond == null || cond.Column == null)
            {
                return null;
            }
            rrTableColumn col = cond.Column;
            string strExpr = col.Expression;
            object oValue = rrFilterCondition.IsSet(cond.Value) ? ToColumnValue(col, cond.Value) : null;
            object oValue2 = rrFilterCondition.IsSet(cond.Value2) ? ToColumnValue(col, cond.Value2) : null;
            rrFilterComparisionOperator eOp = cond.Operator;

            // A range with one bound is a From or a To.
            if (eOp == rrFilterComparisionOperator._Range)
            {
                if (oValue2 == null)
                {
                    eOp = rrFilterComparisionOperator._From;
                }
                else if (oValue == null)
                {
                    eOp = rrFilterComparisionOperator._To;
                    oValue = oValue2;
                    oValue2 = null;
                }
            }
            if (oValue == null)
            {
                return null;
            }

            bool blnDateColumn = col.Type == rrTableColumnType.Date || col.Type == rrTableColumnType._DateTime;
            switch (eOp)
            {
                case rrFilterComparisionOperator._Equal:
                    if (blnDateColumn && oValue is DateTime)
                    {
                        return strExpr + " >= " + AddParameter(parameters, DayStart(oValue)) + " AND " + strExpr + " < " + AddParameter(parameters, DayEnd(oValue));
                    }
                    return strExpr + " = " + AddParameter(parameters, oValue);
                case rrFilterComparisionOperator._NotEqual:
                    if (blnDateColumn && oValue is DateTime)
                    {
                        return "(" + strExpr + " < " + AddParameter(parameters, DayStart(oValue)) + " OR " + strExpr + " >= " + AddParameter(parameters, DayEnd(oValue)) + ")";
                    }
                    return strExpr + " <> " + AddParameter(parameters, oValue);
                case rrFilterComparisionOperator._Like:
                    string strPattern = Convert.ToString(cond.Value, CultureInfo.CurrentCulture).Trim();
                    if (strPattern.IndexOf('%') < 0)
                    {
                        strPattern = "%" + strPattern + "%";
                    }
                    return strExpr + " LIKE " + AddParameter(parameters, strPattern);
                case rrFilterComparisionOperator._From:
                    return strExpr + " >= " + AddParameter(parameters, blnDateColumn ? DayStart(oValue) : oValue);
                case rrFilterComparisionOperator._To:
                    if (blnDateColumn && oValue is DateTime)
                    {
                        return strExpr + " < " + AddParameter(parameters, DayEnd(oValue));
                    }
                    return strExpr + " <= " + AddParameter(parameters, oValue);
                default:
                    string strLow = strExpr + " >= " + AddParameter(parameters, blnDateColumn ? DayStart(oValue) : oValue);
                    if (blnDateColumn && oValue2 is DateTime)
                    {
                        return strLow + " AND " + strExpr + " < " + AddParameter(parameters, DayEnd(oValue2));
                    }
                    return strLow + " AND " + strExpr + " <= " + AddParameter(parameters, oValue2);
            }
        }

        /// <summary>
        /// Adds a parameter @p&lt;n&gt; holding <paramref name="value"/> and returns its name.
        /// </summary>
        private static string AddParameter(SqlParameterCollection parameters, object value)
        {
            string strName = "@p" + parameters.Count.ToString(CultureInfo.InvariantCulture);
            SqlParameter par = new SqlParameter(strName, value);
            if (value is DateTime)
            {
                par.SqlDbType = SqlDbType.DateTime;
            }
            parameters.Add(par);
            return strName;
        }

        /// <summary>
        /// Midnight starting the day of a DateTime value; other values as they are.
        /// </summary>
        private static object DayStart(object value)
        {
            return value is DateTime ? (object)((DateTime)value).Date : value;
        }

        /// <summary>
        /// Midnight ending the day of a DateTime value (the next day's start; the last representable
        /// moment on the last day).
        /// </summary>
        private static object DayEnd(object value)
        {
            DateTime dtDay = ((DateTime)value).Date;
            return dtDay == DateTime.MaxValue.Date ? DateTime.MaxValue : dtDay.AddDays(1);
        }

        /// <summary>
        /// A text value converted to the column's type when it reads as one; other values as they are.
        /// </summary>
        private static object ToColumnValue(rrTableColumn column, object value)
        {
            string str = value as string;
            if (str == null)
            {
                return value;
            }
            str = str.Trim();
            CultureInfo[] aCultures = new CultureInfo[] { CultureInfo.CurrentCulture, CultureInfo.InvariantCulture };
            foreach (CultureInfo ci in aCultures)
            {
                switch (column.Type)
                {
                    case rrTableColumnType.Number:
                    case rrTableColumnType._Reference:
                        long lng;
                        if (long.TryParse(str, NumberStyles.Integer, ci, out lng))
                        {
                            return lng;
                        }
                        decimal decNumber;
                        if (decimal.TryParse(str, NumberStyles.Number, ci, out decNumber))
                        {
                            return decNumber;
                        }
                        break;
                    case rrTableColumnType.Money:
                    case rrTableColumnType.Qty:
                        decimal dec;
                        if (decimal.TryParse(str, NumberStyles.Number, ci, out dec))
                        {
                            return dec;
                        }
                        break;
                    case rrTableColumnType.Date:
                    case rrTableColumnType._DateTime:
                        DateTime dt;
                        if (DateTime.TryParse(str, ci, DateTimeStyles.None, out dt))
                        {
                            return dt;
                        }
                        break;
                    default:
                        return str;
                }
            }
            return str;
        }
        #endregion

        #region Query text scanning
        /// <summary>
        /// ScanDepths mark of a character in quotes.
        /// </summary>
        private const int c_iQuoted = -1;

        /// <summary>
        /// ScanDepths mark of a character in a comment.
        /// </summary>
        private const int c_iComment = -2;

        /// <summary>
        /// Index of an ORDER BY of the query text itself (outside brackets, quotes and comments),
        /// or -1. Such an ORDER BY is always the query's last clause.
        /// </summary>
        private static int FindTrailingOrderBy(string text)
        {
            int[] aDepths = ScanDepths(text);
            int iFound = -1;
            foreach (Match m in s_rxOrderBy.Matches(text))
            {
                if (aDepths[m.Index] == 0)
                {
                    iFound = m.Index;
                }
            }
            return iFound;
        }

        /// <summary>
        /// True when the text is one bracketed group, e.g. "(A.DocType = 0)" but not
        /// "(A.Status = 1) AND (A.DelStatus &lt;&gt; 5)".
        /// </summary>
        private static bool IsOneGroup(string text)
        {
            if (text.Length < 2 || text[0] != '(' || text[text.Length - 1] != ')')
            {
                return false;
            }
            int[] aDepths = ScanDepths(text);
            for (int i = 1; i < text.Length; i++)
            {
                if (text[i] == ')' && aDepths[i] == 0)
                {
                    return i == text.Length - 1;
                }
            }
            return false;
        }

        /// <summary>
        /// Bracket depth of each character of SQL text: the depth outside a '(' is that of the '('
        /// and of its ')'; characters in quotes ('..', "..", [..]) get c_iQuoted, characters in
        /// comments c_iComment.
        /// </summary>
        private static int[] ScanDepths(string text)
        {
            int[] aDepths = new int[text.Length];
            int iDepth = 0;
            int i = 0;
            while (i < text.Length)
            {
                char c = text[i];
                char cNext = i + 1 < text.Length ? text[i + 1] : '\0';
                int iEnd = -1;
                int iMark = c_iComment;
                if (c == '\'' || c == '"' || c == '[')
                {
                    // Quoted up to the closing mark; a doubled closing mark is part of the text.
                    char cClose = c == '[' ? ']' : c;
                    iMark = c_iQuoted;
                    iEnd = i + 1;
                    while (iEnd < text.Length)
                    {
                        if (text[iEnd] == cClose)
                        {
                            if (iEnd + 1 < text.Length && text[iEnd + 1] == cClose)
                            {
                                iEnd += 2;
                                continue;
                            }
                            break;
                        }
                        iEnd++;
                    }
                }
                else if (c == '-' && cNext == '-')
                {
                    iEnd = text.IndexOf('\n', i);
                    iEnd = iEnd < 0 ? text.Length - 1 : iEnd;
                }
                else if (c == '/' && cNext == '*')
                {
                    iEnd = text.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    iEnd = iEnd < 0 ? text.Length - 1 : iEnd + 1;
                }
                if (iEnd >= 0)
                {
                    for (int k = i; k <= iEnd && k < text.Length; k++)
                    {
                        aDepths[k] = iMark;
                    }
                    i = iEnd + 1;
                    continue;
                }
                if (c == '(')
                {
                    aDepths[i] = iDepth;
                    iDepth++;
                }
                else if (c == ')')
                {
                    iDepth--;
                    aDepths[i] = iDepth;
                }
                else
                {
                    aDepths[i] = iDepth;
                }
                i++;
            }
            return aDepths;
        }
        #endregion
    }
}

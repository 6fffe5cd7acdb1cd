using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using MELDADEX.POP.BO;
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
        /// The last ORDER BY of a query text.
        /// </summary>
        private static readonly Regex s_rxOrderBy = new Regex(@"\bORDER\s+BY\b", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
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
        /// Runs <c>SELECT &lt;Query.Text&gt; WHERE (&lt;Query.Filters&gt;) AND &lt;conditions&gt;
        /// ORDER BY &lt;SortColumn&gt;</c> on the session's connection string and adds the rows to
        /// the first table of <paramref name="storage"/>. Empty parts are left out. A query text
        /// whose last ORDER BY lies outside brackets keeps it last, and SortColumn is not used.
        /// The system and user conditions compare their column's Expression with parameters
        /// @p0, @p1 ...; a value that is not set leaves its condition (or range bound) out. The
        /// upper bound (_To, _Range) of a Date or DateTime column includes the whole day.
        /// </summary>
        public void FillReport(DataSet storage, rrTableView view)
        {
            using (SqlConnection conn = new SqlConnection(this.m_br.Session.ConnectionString))
            using (SqlCommand cmd = conn.CreateCommand())
            using (SqlDataAdapter da = new SqlDataAdapter(cmd))
            {
                string strText = view.Query.Text;
                string strOrderBy = null;
                Match m = s_rxOrderBy.Match(strText);
                string strTail = m.Success ? strText.Substring(m.Index) : string.Empty;
                if (m.Success && strTail.Count(c => c == '(') == strTail.Count(c => c == ')'))
                {
                    strOrderBy = strTail;
                    strText = strText.Substring(0, m.Index);
                }
                else if (!string.IsNullOrWhiteSpace(view.SortColumn))
                {
                    strOrderBy = "ORDER BY " + view.SortColumn;
                }

                List<string> lstParts = new List<string>();
                if (!string.IsNullOrWhiteSpace(view.Query.Filters))
                {
                    lstParts.Add("(" + view.Query.Filters + ")");
                }
                AddConditions(lstParts, view.SystFilters, cmd.Parameters);
                AddConditions(lstParts, view.UserFilters, cmd.Parameters);

                cmd.CommandText = "SELECT " + strText
                    + (lstParts.Count > 0 ? " WHERE " + string.Join(" AND ", lstParts) : string.Empty)
                    + (strOrderBy != null ? " " + strOrderBy : string.Empty);
                // The adapter opens and closes the connection.
                da.Fill(storage.Tables[0]);
            }
        }

        /// <summary>
        /// Adds the SQL of each set condition (or range bound) to <paramref name="parts"/>.
        /// </summary>
        private static void AddConditions(List<string> parts, rrFilterConditions conditions, SqlParameterCollection parameters)
        {
            if (conditions == null)
            {
                return;
            }
            foreach (rrFilterCondition cond in conditions)
            {
                string strExpr = cond.Column.Expression;
                bool blnValueSet = rrFilterCondition.IsSet(cond.Value);
                switch (cond.Operator)
                {
                    case rrFilterComparisionOperator._Range:
                        if (blnValueSet)
                        {
                            parts.Add(strExpr + " >= " + AddParameter(parameters, cond.Value));
                        }
                        if (rrFilterCondition.IsSet(cond.Value2))
                        {
                            parts.Add(UpperBound(cond.Column, cond.Value2, parameters));
                        }
                        break;
                    case rrFilterComparisionOperator._To:
                        if (blnValueSet)
                        {
                            parts.Add(UpperBound(cond.Column, cond.Value, parameters));
                        }
                        break;
                    default:
                        if (blnValueSet)
                        {
                            string strOp = cond.Operator == rrFilterComparisionOperator._Equal ? " = "
                                : cond.Operator == rrFilterComparisionOperator._NotEqual ? " <> "
                                : cond.Operator == rrFilterComparisionOperator._Like ? " LIKE " : " >= ";
                            parts.Add(strExpr + strOp + AddParameter(parameters, cond.Value));
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// expr &lt;= value; for a date of a Date or DateTime column, expr &lt; the next day.
        /// </summary>
        private static string UpperBound(rrTableColumn column, object value, SqlParameterCollection parameters)
        {
            if (value is DateTime && (column.Type == rrTableColumnType.Date || column.Type == rrTableColumnType._DateTime))
            {
                return column.Expression + " < " + AddParameter(parameters, ((DateTime)value).Date.AddDays(1));
            }
            return column.Expression + " <= " + AddParameter(parameters, value);
        }

        /// <summary>
        /// Adds a parameter @p&lt;n&gt; holding <paramref name="value"/> and returns its name.
        /// </summary>
        private static string AddParameter(SqlParameterCollection parameters, object value)
        {
            string strName = "@p" + parameters.Count;
            parameters.AddWithValue(strName, value);
            return strName;
        }
        #endregion
    }
}

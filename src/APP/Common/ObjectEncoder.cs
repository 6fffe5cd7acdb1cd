using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using MELDADEX.RMSPOP.DB;

namespace MELDADEX.APP.Common
{
    /// <summary>
    /// Reads objects saved as text. The one kind it knows is rrFilterConditions, the saved filter
    /// of a custom report's history file: one condition per line, fields separated by '|':
    /// <code>Name|Title|Type|Expression|Operator|Value|Value2</code>
    /// <list type="bullet">
    /// <item>Name, Title: the column's name and title; Type: a rrTableColumnType name (e.g.
    /// String, Date); Expression: the column's SQL (e.g. A.OrderDate); Operator: a
    /// rrFilterComparisionOperator name (e.g. _Range, Between, _Equal).</item>
    /// <item>Value, Value2: empty for no value, else TypeCode:text with the text in invariant
    /// culture, e.g. DateTime:2026-11-13T00:00:00, String:ACME, Int32:5, Decimal:1.5.
    /// Value2 may be left out with its '|'.</item>
    /// <item>In any field, '\' escapes the next character: \| is '|', \\ is '\', \n and \r are
    /// line breaks.</item>
    /// <item>Blank lines are skipped; an empty text is an empty list.</item>
    /// </list>
    /// Example: <c>OrderDate|Order Date|Date|A.OrderDate|_Range|DateTime:2026-11-13|DateTime:2026-12-13</c>
    /// </summary>
    public static class ObjectEncoder
    {
        #region Variables
        /// <summary>
        /// A column reference: names (letters, digits, _ @ # $) or [bracketed] names joined by dots.
        /// The expression goes into the report's SQL, so nothing else is accepted from a file.
        /// </summary>
        private static readonly Regex s_rxExpression = new Regex(@"^\s*(?:[\p{L}_@#][\p{L}\p{Nd}_@#$]*|\[(?:[^\]]|\]\])+\])(?:\s*\.\s*(?:[\p{L}_@#][\p{L}\p{Nd}_@#$]*|\[(?:[^\]]|\]\])+\]))*\s*$", RegexOptions.CultureInvariant);
        #endregion

        #region Methods
        /// <summary>
        /// The object of type <paramref name="type"/> written in <paramref name="text"/> (see the
        /// class summary for the form of rrFilterConditions); null when the text does not parse or
        /// the type is not rrFilterConditions.
        /// </summary>
        public static object TryParse(string text, Type type)
        {
            if (text == null || type != typeof(rrFilterConditions))
            {
                return null;
            }
            rrFilterConditions conditions = new rrFilterConditions();
            string[] aLines = text.Replace("\r\n", "\n").Split('\n', '\r');
            foreach (string strLine in aLines)
            {
                if (strLine.Trim().Length == 0)
                {
                    continue;
                }
                rrFilterCondition cond = ParseCondition(strLine.Trim());
                if (cond == null)
                {
                    return null;
                }
                conditions.Add(cond);
            }
            return conditions;
        }

        /// <summary>
        /// One condition line; null when it does not parse.
        /// </summary>
        private static rrFilterCondition ParseCondition(string line)
        {
            List<string> lstFields = SplitFields(line);
            if (lstFields == null || lstFields.Count < 6 || lstFields.Count > 7)
            {
                return null;
            }
            string strName = lstFields[0];
            string strTitle = lstFields[1];
            rrTableColumnType eType;
            rrFilterComparisionOperator eOp;
            if (strName.Length == 0
                || !Enum.TryParse(lstFields[2], true, out eType) || !Enum.IsDefined(typeof(rrTableColumnType), eType)
                || !Enum.TryParse(lstFields[4], true, out eOp) || !Enum.IsDefined(typeof(rrFilterComparisionOperator), eOp))
            {
                return null;
            }

            // The expression is split at its last dot into the column's table and field (joined
            // again by rrTableColumn.Expression).
            string strExpr = lstFields[3].Trim();
            rrTableColumn col;
            if (strExpr.Length == 0)
            {
                col = new rrTableColumn(strName, strTitle, eType);
            }
            else
            {
                if (!s_rxExpression.IsMatch(strExpr))
                {
                    return null;
                }
                int iDot = strExpr.LastIndexOf('.');
                col = iDot < 0
                    ? new rrTableColumn(strName, strTitle, eType, null, strExpr)
                    : new rrTableColumn(strName, strTitle, eType, strExpr.Substring(0, iDot).Trim(), strExpr.Substring(iDot + 1).Trim());
            }

            object oValue;
            object oValue2 = null;
            if (!TryParseValue(lstFields[5], out oValue) || (lstFields.Count == 7 && !TryParseValue(lstFields[6], out oValue2)))
            {
                return null;
            }
            return new rrFilterCondition(col, eOp, oValue, oValue2);
        }

        /// <summary>
        /// Fields of a line split at unescaped '|', with escapes resolved; null for a dangling '\'.
        /// </summary>
        private static List<string> SplitFields(string line)
        {
            List<string> lstFields = new List<string>();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (c == '\\')
                {
                    if (++i >= line.Length)
                    {
                        return null;
                    }
                    char cEsc = line[i];
                    sb.Append(cEsc == 'n' ? '\n' : cEsc == 'r' ? '\r' : cEsc);
                }
                else if (c == '|')
                {
                    lstFields.Add(sb.ToString());
                    sb.Length = 0;
                }
                else
                {
                    sb.Append(c);
                }
            }
            lstFields.Add(sb.ToString());
            return lstFields;
        }

        /// <summary>
        /// A value field: empty is null, else TypeCode:text in invariant culture.
        /// </summary>
        private static bool TryParseValue(string field, out object value)
        {
            value = null;
            if (field.Length == 0)
            {
                return true;
            }
            int iColon = field.IndexOf(':');
            TypeCode eCode;
            if (iColon <= 0 || !Enum.TryParse(field.Substring(0, iColon), true, out eCode) || !Enum.IsDefined(typeof(TypeCode), eCode))
            {
                return false;
            }
            string strText = field.Substring(iColon + 1);
            if (eCode == TypeCode.Empty || eCode == TypeCode.DBNull)
            {
                return true;
            }
            if (eCode == TypeCode.Object)
            {
                return false;
            }
            try
            {
                if (eCode == TypeCode.DateTime)
                {
                    value = DateTime.Parse(strText, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                }
                else
                {
                    value = Convert.ChangeType(strText, eCode, CultureInfo.InvariantCulture);
                }
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (OverflowException)
            {
                return false;
            }
        }
        #endregion
    }
}

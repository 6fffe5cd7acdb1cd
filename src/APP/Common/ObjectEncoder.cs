using System;
using System.Globalization;
using MELDADEX.RMSPOP.DB;

namespace MELDADEX.APP.Common
{
    /// <summary>
    /// Reads objects saved as text. The one kind it knows is rrFilterConditions, the saved filter
    /// of a custom report's history file: one condition per line, seven fields separated by '|':
    /// <code>Name|Title|Type|Expression|Operator|Value|Value2</code>
    /// Type is a rrTableColumnType name, Operator a rrFilterComparisionOperator name, Expression
    /// the column's SQL (table.field; empty for A.Name). The values are in invariant culture and
    /// read as the column's type gives (Date and DateTime a date, Number an Int32, Money and Qty a
    /// Decimal, else text); an empty value is none. Blank lines are skipped.
    /// Example: <c>OrderDate|Order Date|Date||_Range|2026-11-13|2026-12-13</c>
    /// </summary>
    public static class ObjectEncoder
    {
        #region Methods
        /// <summary>
        /// The object of type <paramref name="type"/> written in <paramref name="text"/>; null when
        /// the text does not parse or the type is not rrFilterConditions.
        /// </summary>
        public static object TryParse(string text, Type type)
        {
            if (text == null || type != typeof(rrFilterConditions))
            {
                return null;
            }
            rrFilterConditions conditions = new rrFilterConditions();
            try
            {
                foreach (string strLine in text.Split('\r', '\n'))
                {
                    if (strLine.Trim().Length == 0)
                    {
                        continue;
                    }
                    string[] aFields = strLine.Trim().Split('|');
                    if (aFields.Length != 7)
                    {
                        return null;
                    }
                    rrTableColumnType eType = (rrTableColumnType)Enum.Parse(typeof(rrTableColumnType), aFields[2], true);
                    int iDot = aFields[3].LastIndexOf('.');
                    rrTableColumn col = new rrTableColumn(aFields[0], aFields[1], eType, iDot < 0 ? null : aFields[3].Substring(0, iDot), aFields[3].Substring(iDot + 1));
                    rrFilterComparisionOperator eOp = (rrFilterComparisionOperator)Enum.Parse(typeof(rrFilterComparisionOperator), aFields[4], true);
                    conditions.Add(new rrFilterCondition(col, eOp, ParseValue(aFields[5], eType), ParseValue(aFields[6], eType)));
                }
            }
            catch (Exception ex) when (ex is ArgumentException || ex is FormatException || ex is OverflowException)
            {
                return null;
            }
            return conditions;
        }

        /// <summary>
        /// A value of a column of type <paramref name="type"/>; null when empty.
        /// </summary>
        private static object ParseValue(string text, rrTableColumnType type)
        {
            if (text.Length == 0)
            {
                return null;
            }
            switch (type)
            {
                case rrTableColumnType.Date:
                case rrTableColumnType._DateTime:
                    return DateTime.Parse(text, CultureInfo.InvariantCulture);
                case rrTableColumnType.Number:
                    return int.Parse(text, CultureInfo.InvariantCulture);
                case rrTableColumnType.Money:
                case rrTableColumnType.Qty:
                    return decimal.Parse(text, CultureInfo.InvariantCulture);
                default:
                    return text;
            }
        }
        #endregion
    }
}

using System;

namespace MELDADEX.RMSPOP.DB
{
    /// <summary>
    /// One filter condition: a column, a comparison and one value (two for a range).
    /// A null, DBNull or blank-text value is "not set": the condition, or that bound of a range,
    /// is left out of the query and of the filter text. SqlSelect turns a set condition into SQL.
    /// </summary>
    public class rrFilterCondition
    {
        #region Constructors
        /// <summary>
        /// A condition with one value (for _Range the value is the lower bound).
        /// </summary>
        public rrFilterCondition(rrTableColumn column, rrFilterComparisionOperator op, object value)
            : this(column, op, value, null)
        {
        }

        /// <summary>
        /// A condition with two values: the bounds of a _Range (value2 is ignored by the others).
        /// </summary>
        public rrFilterCondition(rrTableColumn column, rrFilterComparisionOperator op, object value, object value2)
        {
            this.Column = column;
            this.Operator = op;
            this.Value = value;
            this.Value2 = value2;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The column compared.
        /// </summary>
        public rrTableColumn Column { get; set; }

        /// <summary>
        /// The comparison.
        /// </summary>
        public rrFilterComparisionOperator Operator { get; set; }

        /// <summary>
        /// The value (the lower bound of a _Range).
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// The upper bound of a _Range.
        /// </summary>
        public object Value2 { get; set; }
        #endregion

        #region Internal helpers
        /// <summary>
        /// True when <paramref name="value"/> is set: not null, not DBNull and not blank text.
        /// </summary>
        internal static bool IsSet(object value)
        {
            if (value == null || Convert.IsDBNull(value))
            {
                return false;
            }
            string str = value as string;
            return str == null || str.Trim().Length > 0;
        }

        /// <summary>
        /// True when the condition filters anything: it has a column and a set value (for a
        /// _Range, at least one set bound).
        /// </summary>
        internal bool IsActive
        {
            get
            {
                if (this.Column == null)
                {
                    return false;
                }
                if (this.Operator == rrFilterComparisionOperator._Range)
                {
                    return IsSet(this.Value) || IsSet(this.Value2);
                }
                return IsSet(this.Value);
            }
        }

        /// <summary>
        /// A copy holding the same column, comparison and values.
        /// </summary>
        internal rrFilterCondition Clone()
        {
            return new rrFilterCondition(this.Column, this.Operator, this.Value, this.Value2);
        }
        #endregion
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace MELDADEX.RMSPOP.DB
{
    /// <summary>
    /// A list of filter conditions; all of them must hold (they are joined with AND).
    /// </summary>
    public class rrFilterConditions : IEnumerable<rrFilterCondition>
    {
        #region Variables
        private readonly List<rrFilterCondition> m_lstItems = new List<rrFilterCondition>();
        #endregion

        #region Properties
        /// <summary>
        /// Number of conditions.
        /// </summary>
        public int Count
        {
            get { return this.m_lstItems.Count; }
        }

        /// <summary>
        /// The condition at <paramref name="index"/>.
        /// </summary>
        public rrFilterCondition this[int index]
        {
            get { return this.m_lstItems[index]; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds a condition at the end.
        /// </summary>
        public void Add(rrFilterCondition condition)
        {
            if (condition == null)
            {
                throw new ArgumentNullException("condition");
            }
            this.m_lstItems.Add(condition);
        }

        /// <summary>
        /// Removes all conditions.
        /// </summary>
        public void Clear()
        {
            this.m_lstItems.Clear();
        }

        /// <summary>
        /// Replaces the conditions by copies of <paramref name="source"/>'s conditions (so later
        /// changes to the source's conditions do not reach this list). A null source clears the
        /// list; copying a list onto itself changes nothing.
        /// </summary>
        public void Copy(rrFilterConditions source)
        {
            if (object.ReferenceEquals(source, this))
            {
                return;
            }
            this.m_lstItems.Clear();
            if (source == null)
            {
                return;
            }
            foreach (rrFilterCondition cond in source.m_lstItems)
            {
                this.m_lstItems.Add(cond.Clone());
            }
        }

        /// <summary>
        /// Enumerates the conditions in order.
        /// </summary>
        public IEnumerator<rrFilterCondition> GetEnumerator()
        {
            return this.m_lstItems.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Readable text of the conditions that are set, joined by "; ", e.g.
        /// "Order Date between 13/11/2026 and 13/12/2026; Supplier = ACME": the column title, the
        /// comparison (=, &lt;&gt;, like, from, to, between ... and ...) and the values, dates as
        /// short dates of the current culture. Empty when no condition is set.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (rrFilterCondition cond in this.m_lstItems)
            {
                if (!cond.IsActive)
                {
                    continue;
                }
                if (sb.Length > 0)
                {
                    sb.Append("; ");
                }
                sb.Append(cond.Column.Title).Append(' ');
                switch (cond.Operator)
                {
                    case rrFilterComparisionOperator._Equal:
                        sb.Append("= ").Append(ValueText(cond.Column, cond.Value));
                        break;
                    case rrFilterComparisionOperator._NotEqual:
                        sb.Append("<> ").Append(ValueText(cond.Column, cond.Value));
                        break;
                    case rrFilterComparisionOperator._Like:
                        sb.Append("like ").Append(ValueText(cond.Column, cond.Value));
                        break;
                    case rrFilterComparisionOperator._From:
                        sb.Append("from ").Append(ValueText(cond.Column, cond.Value));
                        break;
                    case rrFilterComparisionOperator._To:
                        sb.Append("to ").Append(ValueText(cond.Column, cond.Value));
                        break;
                    default:
                        // A range with one bound set reads as "from" or "to".
                        if (!rrFilterCondition.IsSet(cond.Value2))
                        {
                            sb.Append("from ").Append(ValueText(cond.Column, cond.Value));
                        }
                        else if (!rrFilterCondition.IsSet(cond.Value))
                        {
                            sb.Append("to ").Append(ValueText(cond.Column, cond.Value2));
                        }
                        else
                        {
                            sb.Append("between ").Append(ValueText(cond.Column, cond.Value))
                              .Append(" and ").Append(ValueText(cond.Column, cond.Value2));
                        }
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Text of one value: a date as a short date when the column is a date column or the value
        /// has no time of day, other values as the current culture writes them.
        /// </summary>
        private static string ValueText(rrTableColumn column, object value)
        {
            if (value is DateTime)
            {
                DateTime dt = (DateTime)value;
                bool blnDay = column.Type == rrTableColumnType.Date || column.Type == rrTableColumnType._DateTime || dt.TimeOfDay == TimeSpan.Zero;
                return dt.ToString(blnDay ? "d" : "g", CultureInfo.CurrentCulture);
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }
        #endregion
    }
}

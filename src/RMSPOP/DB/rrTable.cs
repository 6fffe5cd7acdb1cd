using System;
using System.Collections.Generic;

namespace MELDADEX.RMSPOP.DB
{
    /// <summary>
    /// The columns a report offers for filtering, looked up by name or by SQL expression.
    /// </summary>
    public class rrTable
    {
        #region Variables
        private readonly string m_strName;
        private readonly string m_strCaption;
        private readonly List<rrTableColumn> m_lstColumns = new List<rrTableColumn>();
        #endregion

        #region Constructors
        /// <summary>
        /// A table with one key column. The key is not used by this module (reports only read and
        /// filter rows).
        /// </summary>
        public rrTable(string name, string caption, string key)
        {
            this.m_strName = name;
            this.m_strCaption = caption;
        }

        /// <summary>
        /// A table with several (or no) key columns; the keys are not used by this module.
        /// </summary>
        public rrTable(string name, string caption, string[] keys)
        {
            this.m_strName = name;
            this.m_strCaption = caption;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Name of the table (the report's template name).
        /// </summary>
        public string Name
        {
            get { return this.m_strName; }
        }

        /// <summary>
        /// Caption of the table.
        /// </summary>
        public string Caption
        {
            get { return this.m_strCaption; }
        }

        /// <summary>
        /// The columns, in the order they were added.
        /// </summary>
        public IList<rrTableColumn> Columns
        {
            get { return this.m_lstColumns; }
        }

        /// <summary>
        /// The column called <paramref name="name"/>: first by column name, else by SQL expression
        /// (so "Item.ItemLookupCode" or "A.Number" find their column), else by the part after the
        /// last '.' (so "A.OrderDate" finds OrderDate); null when none matches. Case is ignored,
        /// as in SQL.
        /// </summary>
        public rrTableColumn this[string name]
        {
            get
            {
                if (string.IsNullOrEmpty(name))
                {
                    return null;
                }
                rrTableColumn col = this.Find(c => c.Name, name);
                if (col == null)
                {
                    col = this.Find(c => c.Expression, name);
                }
                if (col == null)
                {
                    int iDot = name.LastIndexOf('.');
                    if (iDot >= 0 && iDot < name.Length - 1)
                    {
                        col = this.Find(c => c.Name, name.Substring(iDot + 1).Trim('[', ']'));
                    }
                }
                return col;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds a column at the end.
        /// </summary>
        public void AddColumn(rrTableColumn column)
        {
            if (column == null)
            {
                throw new ArgumentNullException("column");
            }
            this.m_lstColumns.Add(column);
        }

        /// <summary>
        /// First column whose selected text equals <paramref name="value"/>: exact case first, then
        /// ignoring case.
        /// </summary>
        private rrTableColumn Find(Func<rrTableColumn, string> fnText, string value)
        {
            rrTableColumn col = this.m_lstColumns.Find(c => string.Equals(fnText(c), value, StringComparison.Ordinal));
            if (col == null)
            {
                col = this.m_lstColumns.Find(c => string.Equals(fnText(c), value, StringComparison.OrdinalIgnoreCase));
            }
            return col;
        }
        #endregion
    }
}

namespace MELDADEX.RMSPOP.DB
{
    /// <summary>
    /// What a report reads: its table of filterable columns, its query, its sort order and its
    /// filter conditions (the user's and the report's own).
    /// </summary>
    public class rrTableView
    {
        #region Variables
        private readonly rrTable m_oTable;
        private readonly rrFilterConditions m_oUserFilters = new rrFilterConditions();
        #endregion

        #region Constructors
        /// <summary>
        /// A view of <paramref name="table"/> with no query, sort or conditions yet.
        /// </summary>
        public rrTableView(rrTable table)
        {
            this.m_oTable = table;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The table whose columns the conditions use.
        /// </summary>
        public rrTable Table
        {
            get { return this.m_oTable; }
        }

        /// <summary>
        /// The report's query.
        /// </summary>
        public rrQuery Query { get; set; }

        /// <summary>
        /// SQL of the ORDER BY clause (e.g. "A.Number" or "1, 2, 3"); null or blank for none.
        /// </summary>
        public string SortColumn { get; set; }

        /// <summary>
        /// Name (or SQL expression) of the column the filter dialog offers first.
        /// </summary>
        public string FilterColumn { get; set; }

        /// <summary>
        /// The conditions the user can see and change; never null.
        /// </summary>
        public rrFilterConditions UserFilters
        {
            get { return this.m_oUserFilters; }
        }

        /// <summary>
        /// The report's own conditions, hidden from the user; may be null.
        /// </summary>
        public rrFilterConditions SystFilters { get; set; }
        #endregion
    }
}

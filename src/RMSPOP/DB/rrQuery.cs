namespace MELDADEX.RMSPOP.DB
{
    /// <summary>
    /// The SQL of a report: the text after SELECT (columns, FROM and joins) and a fixed filter.
    /// </summary>
    public class rrQuery
    {
        #region Constructors
        /// <summary>
        /// A query from its text after the SELECT keyword, e.g. "A.ID, A.Code FROM POA_ShipVia A".
        /// The text may end in an ORDER BY clause (custom reports); SqlSelect keeps it last.
        /// </summary>
        public rrQuery(string text)
        {
            this.Text = text;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The text after the SELECT keyword.
        /// </summary>
        public string Text { get; private set; }

        /// <summary>
        /// Fixed SQL condition of the report (e.g. "(A.DocType = 0)"), ANDed with the filter
        /// conditions; null or blank for none.
        /// </summary>
        public string Filters { get; set; }
        #endregion
    }
}

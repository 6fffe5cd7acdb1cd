// Stand-in for the PerpetuumSoft reporting engine: SqlDataSource, a template data source entry
// (name, select query, connection string). The stand-in keeps the entry in the template; it does
// not run the query (data comes from the sources bound on the ReportManager).

using PerpetuumSoft.Reporting.DOM;

namespace PerpetuumSoft.Reporting.Data
{
    /// <summary>
    /// A SQL data source declared in a template: &lt;SqlDataSource Name=".." SelectQuery=".." ConnectionString=".."/&gt;.
    /// </summary>
    public class SqlDataSource : DocumentDataSource
    {
        #region Properties

        /// <summary>
        /// The SELECT statement of the source.
        /// </summary>
        public string SelectQuery { get; set; }

        /// <summary>
        /// The connection string of the source.
        /// </summary>
        public string ConnectionString { get; set; }

        #endregion
    }
}

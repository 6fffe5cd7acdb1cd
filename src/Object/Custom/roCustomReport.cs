/*
 * Builds the column layout of a user-defined report from its SQL text, without reading any data
 * rows. GetTableView opens a connection, asks the server only for the result schema, and makes
 * every result column a table column with a display title and a report type. Identity columns
 * become the table's key columns. The report name serves as report title, template name and table
 * name, and the stored path is returned as the report's full path.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using PerpetuumSoft.Reporting.Components;
using MELDADEX.APP.ReportViewer.Shared;
using MELDADEX.POP.BO;
using MELDADEX.POP.RP.Object;
using MELDADEX.RMSPOP.DB;

namespace MELDADEX.POP.RP.Object.Custom
{
    public class roCustomReport : roBase
    {
        private String _reportName;
        private String _reportTitle;
        private String _reportPath;

        /// <summary>
        /// Query holds the text that follows SELECT, since GetTableView prefixes it with the
        /// keyword.
        /// </summary>
        public roCustomReport(ReportMgt repMgt, String name, String query, String reportPath)
            : base(repMgt, query)
        {
            this._reportName = name;
            this._reportPath = reportPath;
        }

        public override void SetHandler(Action<IReportSource> handler)
        {
            this.onToolClickHandler = handler;
        }

        public override string ReportFullPath
        {
            get { return this._reportPath; }
        }

        public override bool IsCustom
        {
            get { return true; }
        }

        public override string ReportTitle
        {
            get { return this._reportName; }
        }

        public override string TemplateName
        {
            get { return this._reportName; }
        }

        protected override rrTableView GetTableView()
        {
            rrQuery query = new rrQuery(this.Query);

            SqlConnection conn;
            SqlCommand cmd;
            SqlDataReader dr;
            DataTable schemaTable;
            String[] primaryKeys;
            rrTable table;
            rrTableView tableView;
            String columnName;
            String dataType;
            int totalUpperChars;
            int totalWords;
            String columnTitle;
            bool splitColumnName;

            using (conn = new SqlConnection(this.Manager.BRule.Session.ConnectionString))
            {
                conn.Open();
                // Query is expected to start with the column list, so a query of "Id, Name From
                // Items" runs as "Select Id, Name From Items".
                cmd = new SqlCommand("Select " + this.Query);
                cmd.Connection = conn;

                // SchemaOnly makes the reader return column metadata without fetching rows, so the
                // schema can be built cheaply even for large result sets.
                dr = cmd.ExecuteReader(CommandBehavior.SchemaOnly);
                schemaTable = dr.GetSchemaTable();

                // Identity columns are taken as the table's key, so a result with no identity
                // column gives an empty key array.
                primaryKeys = schemaTable.AsEnumerable().Where(row => row.Field<bool>("IsIdentity")).Select(row => row.Field<string>("ColumnName")).ToArray();

                table = new rrTable(this._reportName, this._reportName, primaryKeys);

                foreach (DataRow row in schemaTable.Rows)
                {
                    columnName = Convert.ToString(row["ColumnName"]);
                    dataType = Convert.ToString(row["DataType"]);

                    // This counts capitals not followed by another capital, so the last letter of
                    // a run of capitals counts once: "OrderDate" gives 2, "POTotal" gives 1.
                    totalUpperChars = Regex.Matches(columnName, @"([A-Z])(?![A-Z])").Count;
                    totalWords = Regex.Matches(columnName, @"[\S]+").Count;
                    columnTitle = columnName;

                    // Only a single-word name with at least two counted capitals is split:
                    // "OrderDate" becomes " Order Date" and, after Trim, "Order Date", while
                    // "POTotal" and "Order Date" keep their names as titles.
                    splitColumnName = (totalUpperChars > 1 && totalWords <= 1);
                    if (splitColumnName) columnTitle = Regex.Replace(columnName, @"[A-Z]", " $0").Trim();

                    table.AddColumn(new rrTableColumn(columnName, columnTitle, GetRrTableColumnType(dataType)));
                }

                tableView = new rrTableView(table);
                // The view keeps the query built from the same text, so the layout and the data it
                // later shows come from one statement.
                tableView.Query = query;
            }

            return tableView;
        }

        /// <summary>
        /// Maps the CLR type name from the schema to a report column type; any type not listed,
        /// such as System.Int64 or System.Boolean, is shown as String.
        /// </summary>
        private rrTableColumnType GetRrTableColumnType(string columnType)
        {
            switch (columnType)
            {
                case "System.String":
                    return rrTableColumnType.String;
                case "System.Int32":
                    return rrTableColumnType.Number;
                case "System.Decimal":
                    return rrTableColumnType.Money;
                case "System.DateTime":
                    return rrTableColumnType.Date;
                case "System.Double":
                    return rrTableColumnType.Qty;
                default:
                    return rrTableColumnType.String;
            }
        }
    }
}

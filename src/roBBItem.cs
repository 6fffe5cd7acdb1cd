/*
 * Builds the buyback serial-number report. GetTableView assembles one query that lists every
 * serial entry of a buyback item with its status label, cost, resale price, notes, transaction
 * time and customer. It passes the query to a table whose columns come from the BBITEM schema and
 * wraps the table in a view that sorts and filters on the item lookup code. ReportTitle and the
 * table caption share one resource string.
 */
using MELDADEX.RMSPOP.DB;
using MELDADEX.RMSPOP.Common;
using MELDADEX.APP.ReportViewer;
using MELDADEX.RMSPOP.Forms;

using MELDADEX.APP.Forms;
using MELDADEX.RV;

namespace MELDADEX.POP.RP
{
    class roBBItem : roBase
    {
        private const string TEMPLATE_NAME = "BBItem";
        private string REPORT_TITLE = MELDADEX.APP.Resources.AppResource.RPT_BUYBACK_SERIAL_NO;

        internal roBBItem(ReportMgt rm) : base(rm) { }

        public override string ReportTitle
        {
            get { return REPORT_TITLE; }
        }

        public override string TemplateName
        {
            get { return TEMPLATE_NAME; }
        }

        protected override rrTableView GetTableView()
        {
            // The INNER JOIN to pop_RRBBItemsVw keeps only serials whose item appears in that
            // view. The LEFT JOINs keep a serial that has no properties row or no transaction; its
            // cost, price, notes, time and customer columns are then NULL. Under SQL Server's
            // default concatenation setting, CustomerName is NULL when either name part is NULL.
            rrQuery query = new rrQuery(" A.id,A.SerialNumber,Item.ItemLookupCode,Item.Description, " +
                " CASE WHEN A.Status = 0 THEN 'Available' WHEN A.Status = 1 " +
                " THEN 'Sold' WHEN " +
                " A.Status = 2 THEN 'Transferred Out' ELSE 'Offline' END as Status, " +
                " RRBB_ItemSerialProperties.ActualCost,RRBB_ItemSerialProperties.ReSalePrice,RRBB_ItemSerialProperties.Notes , " +
                " A.TransactionEntryID as [Transactionnumber],[Transaction].Time,Customer.AccountNumber,Customer.LastName + ', ' + " +
                " Customer.FirstName AS CustomerName,Item.Inactive " +
                ",[Transaction].[TIME] " +
                "FROM RR_SerialEntry A WITH(NOLOCK) " +
                " INNER JOIN Item " +
                " WITH(NOLOCK) ON A.ItemID = Item.ID " +
                " INNER JOIN [pop_RRBBItemsVw] " +
                " WITH(NOLOCK) ON A.ItemID = [pop_RRBBItemsVw].ID " +
                " LEFT JOIN RRBB_ItemSerialProperties WITH(NOLOCK) on A.ID=RRBB_ItemSerialProperties.RRSerialid " +
                " LEFT JOIN [Transaction] " +
                " WITH(NOLOCK) ON A.TransactionEntryID " +
                " = [Transaction].TransactionNumber  " +
                " LEFT OUTER JOIN [pop_RRBBTransaction] ON [transaction].[transactionnumber]" +
                " = pop_RRBBTransaction.transactionnumber  " +
                " LEFT JOIN Batch WITH(NOLOCK) ON [Transaction].BatchNumber = Batch.BatchNumber " +
                " LEFT JOIN Customer " +
                " WITH(NOLOCK) ON [Transaction].CustomerID = Customer.ID ");
            // No status condition is set here, so the Status column can carry any of its four
            // labels.
            query.Filters = "";

            rrTable table = new rrTable(TEMPLATE_NAME, REPORT_TITLE, "ID");
            Manager.BRule.TableSchema.AddColumns(table, "BBITEM");

            rrTableView view = new rrTableView(table);
            view.Query = query;

            view.SortColumn = "Item.ItemLookupCode";
            view.FilterColumn = "Item.ItemLookupCode";
            return view;
            
        }
    }
}

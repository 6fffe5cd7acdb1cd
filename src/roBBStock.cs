/*
 * Builds the buyback stock report. GetTableView creates a query of serial entries for buyback
 * items that carry a properties row, each counted as one unit, with cost, resale price, notes,
 * department, category and transaction time. The query is limited to status 0. It is then bound to
 * a table whose columns come from the BBSTOCK schema, and the view sorts and filters on the item
 * lookup code.
 */
using MELDADEX.RMSPOP.DB;
using MELDADEX.RMSPOP.Common;
using MELDADEX.APP.ReportViewer;
using MELDADEX.RMSPOP.Forms;

using MELDADEX.APP.Forms;
using MELDADEX.RV;

namespace MELDADEX.POP.RP
{
    class roBBStock : roBase
    {
        /// <summary>
        /// Only the table caption uses this constant; ReportTitle returns the resource string.
        /// </summary>
        private const string REPORT_TITLE = "Buyback stock";
        private const string TEMPLATE_NAME = "BBStock";

        internal roBBStock(ReportMgt rm) : base(rm) { }

        public override string ReportTitle
        {
            get { return MELDADEX.APP.Resources.AppResource.RPT_BUYBACK_STOCK; }
        }

        public override string TemplateName
        {
            get { return TEMPLATE_NAME; }
        }

        protected override rrTableView GetTableView()
        {
            // Serials without a RRBB_ItemSerialProperties row drop out through the INNER JOIN.
            // Department and category codes and names stay NULL when the item has none or no
            // match, and the transaction time is NULL when no transaction matches.
            rrQuery query = new rrQuery(" A.id,A.ItemID,1 as Quantity,A.SerialNumber,Item.ItemLookupCode,Item.Description, " +
                " RRBB_ItemSerialProperties.ActualCost,RRBB_ItemSerialProperties.ReSalePrice,RRBB_ItemSerialProperties.Notes , " +
                " A.TransactionEntryID as [Transactionnumber],  Item.DepartmentID, Department.code AS DepartmentCode , Department.Name AS DepartmentName," +
                " Item.CategoryID, Category.Code AS CategoryCode, Category.Name AS CategoryName " +
                ",[Transaction].[TIME] " +
                "FROM RR_SerialEntry A WITH(NOLOCK) " +
                "  INNER JOIN Item " +
                " WITH(NOLOCK) ON A.ItemID = Item.ID " +
                "  INNER JOIN [pop_RRBBItemsVw] " +
                " WITH(NOLOCK) ON A.ItemID = [pop_RRBBItemsVw].ID " +
                " INNER JOIN RRBB_ItemSerialProperties WITH(NOLOCK) on A.ID=RRBB_ItemSerialProperties.RRSerialid  " +
                " LEFT OUTER JOIN [transaction] ON [transaction].[transactionnumber] = A.TransactionEntryID " +
                " LEFT OUTER JOIN [pop_RRBBTransaction] ON [transaction].[transactionnumber]" +
                " = pop_RRBBTransaction.transactionnumber  " +
                " LEFT OUTER JOIN Category ON Item.CategoryID" +
                " = Category.ID " +
                " LEFT OUTER JOIN Department ON Item.DepartmentID" +
                " = Department.ID " +
                " LEFT JOIN Customer " +
                " WITH(NOLOCK) ON [Transaction].CustomerID = Customer.ID ");

            // Status 0 is the value the serial-number report shows as Available, so serials with
            // any other status are left out.
            query.Filters = "A.Status = 0";

            rrTable table = new rrTable(TEMPLATE_NAME, REPORT_TITLE, "ID");
            Manager.BRule.TableSchema.AddColumns(table, "BBSTOCK");

            rrTableView view = new rrTableView(table);
            view.Query = query;

            view.SortColumn = "Item.ItemLookupCode";
            view.FilterColumn = "Item.ItemLookupCode";
            return view;
        }
    }
}

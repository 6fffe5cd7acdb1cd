/*
 * Builds the physical inventory report. One query reads physical inventory entries with their
 * inventory header, item, department and category. It computes the expected quantity from the
 * entry's movement counters, plus the difference to the counted quantity and that difference
 * valued at cost. It also adds two fixed text columns. The result is bound to a
 * PHYSICALINVENTORY-schema table keyed, sorted and filtered on the inventory code.
 */
using MELDADEX.RMSPOP.DB;
using MELDADEX.POP.RP;

namespace MELDADEX.POP.RP
{
    /// <summary>
    /// Physical inventory report
    /// Lists physical inventory entries with expected and counted quantities
    /// </summary>
    public class roConfigPhysicalInventory : roBase
    {
        private const string TITLE = "Physical Inventory";

        /// <summary>
        /// Initialize report object
        /// </summary>
        /// <param name="rm">Report manager</param>
        internal roConfigPhysicalInventory(ReportMgt rm)
            : base(rm)
        {
        }

        /// <summary>
        /// Report title
        /// </summary>
        public override string ReportTitle
        {
            get { return MELDADEX.APP.Resources.AppResource.INV_PHYSICALINVENTORY; }
        }

        private const string TEMPLATE_NAME = "ConfigPhysicalInventory";

        /// <summary>
        /// Template name
        /// </summary>
        public override string TemplateName
        {
            get { return TEMPLATE_NAME; }
        }

        /// <summary>
        /// Get table view
        /// </summary>
        /// <returns>TableView</returns>
        protected override rrTableView GetTableView()
        {
            // The text begins with "* from(", so the inner SELECT becomes a derived table aliased
            // A, and the sort column A.Code refers to it. QuantityExpected adds Refreshed, Sold,
            // ToOffline and XferOut, then subtracts Returned, FromOffline, XferIn and Adjusted.
            // QuantityDelta is QuantityCounted minus that, and DeltaCost is Cost times the delta,
            // cast to Money. Example: Refreshed 10, Sold 3 and all else 0 give 13 expected; 12
            // counted gives a delta of -1 and, at cost 2.50, a DeltaCost of -2.50.
            const string COLUMNS = "* from( SELECT PhysicalInventory.Code, PhysicalInventory.Description, Department.Name as Department, Category.Name as  Category,Item.ItemLookupCode, " +
                                    "Item.Description as  ItemDescription, Item.BinLocation, PhysicalInventoryEntry.Cost, PhysicalInventoryEntry.Price, " +
                                    "PhysicalInventoryEntry.QuantityRefreshed, PhysicalInventoryEntry.QuantitySold, PhysicalInventoryEntry.QuantityReturned, " +
                                    "PhysicalInventoryEntry.QuantityXferIn, PhysicalInventoryEntry.QuantityXferOut, " +
                                    "PhysicalInventoryEntry.QuantityToOffline, PhysicalInventoryEntry.QuantityFromOffline, PhysicalInventoryEntry.QuantityAdjusted, " +
                                     " PhysicalInventoryEntry.QuantityCounted, " +
                                     "  (PhysicalInventoryEntry.QuantityRefreshed + PhysicalInventoryEntry.QuantitySold + PhysicalInventoryEntry.QuantityToOffline + PhysicalInventoryEntry.QuantityXferOut - PhysicalInventoryEntry.QuantityReturned - PhysicalInventoryEntry.QuantityFromOffline - PhysicalInventoryEntry.QuantityXferIn - PhysicalInventoryEntry.QuantityAdjusted) AS QuantityExpected, " +
                                     " (QuantityCounted - (PhysicalInventoryEntry.QuantityRefreshed + PhysicalInventoryEntry.QuantitySold + PhysicalInventoryEntry.QuantityToOffline + PhysicalInventoryEntry.QuantityXferOut - PhysicalInventoryEntry.QuantityReturned - PhysicalInventoryEntry.QuantityFromOffline - PhysicalInventoryEntry.QuantityXferIn - PhysicalInventoryEntry.QuantityAdjusted)) AS QuantityDelta, " +
                                     " CAST(PhysicalInventoryEntry.Cost * (QuantityCounted - (PhysicalInventoryEntry.QuantityRefreshed + PhysicalInventoryEntry.QuantitySold + PhysicalInventoryEntry.QuantityToOffline + PhysicalInventoryEntry.QuantityXferOut - PhysicalInventoryEntry.QuantityReturned - PhysicalInventoryEntry.QuantityFromOffline - PhysicalInventoryEntry.QuantityXferIn - PhysicalInventoryEntry.QuantityAdjusted)) AS Money) AS DeltaCost, " +
                                    "  PhysicalInventoryEntry.CountTime, '[_______________]' AS CurrentQtyCounted, '[_______________]' AS CurrentCountDate " +
                                    "FROM PhysicalInventoryEntry " +
                                    "   INNER JOIN PhysicalInventory ON PhysicalInventory.ID = PhysicalInventoryEntry.PhysicalInventoryID " +
                                    " INNER JOIN Item ON Item.ID = PhysicalInventoryEntry.ItemID  " +
                                    " LEFT OUTER JOIN Department ON Department.ID = DepartmentID " +
                                    " LEFT OUTER JOIN Category ON Category.ID = CategoryID " +
                                    ") A ";
            // The INNER JOINs drop entries whose inventory header or item row is missing, and
            // department and category names are NULL when there is no match. CurrentQtyCounted and
            // CurrentCountDate hold the same fixed bracketed text on every row.
            rrQuery query = new rrQuery(COLUMNS);

            // Create the table, named after the template
            rrTable tbl = new rrTable(TEMPLATE_NAME, TITLE, "Code");

            // Add the columns of the table from the table schema
            Manager.BRule.TableSchema.AddColumns(tbl, "PHYSICALINVENTORY");

            // Create the table view with our table
            rrTableView tblView = new rrTableView(tbl);
            // The derived table selects no ID column, and the table is keyed on Code, the
            // inventory header's code, which every entry of one inventory shares.
            tblView.Query = query;

            // Specify the Sort column specified when creating query
            tblView.SortColumn = "A.Code";
            // No Filters text is set on this query; the filter column is the bare Code column of
            // the derived table.
            tblView.FilterColumn = "Code";

            return tblView;
        }
    }
}

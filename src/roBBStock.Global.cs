/*
 * Defines the buyback stock report. GetTableView lists one row per serial of a buyback item whose
 * status is 0, with its cost, resale price, department and category. The rows go into a
 * BBSTOCK-schema table that is sorted and filtered by item lookup code.
 */
using MELDADEX.RMSPOP.DB;
using MELDADEX.POP.RP;
using MELDADEX.APP.Resources;

class roBBStock : roBase
{
	/// <summary>
	/// Used as the table caption; ReportTitle returns the resource string instead.
	/// </summary>
	private const string TITLE = "Buyback stock";
	private const string TEMPLATE_NAME = "BBStock";

    internal roBBStock(ReportMgt rm) : base(rm)
    {
    }

    public override string ReportTitle
    {
        get { return AppResource.RPT_BUYBACK_STOCK; }
    }

    public override string TemplateName
    {
        get { return TEMPLATE_NAME; }
    }

    protected override rrTableView GetTableView()
    {
        // The INNER JOIN to RRBB_ItemSerialProperties drops serials that have no properties row.
        // Quantity is the constant 1, one unit per serial.
        const string COLUMNS = @" A.id,A.ItemID,1 as Quantity,A.SerialNumber,Item.ItemLookupCode,Item.Description,  RRBB_ItemSerialProperties.ActualCost,RRBB_ItemSerialProperties.ReSalePrice,RRBB_ItemSerialProperties.Notes ,  A.TransactionEntryID as [Transactionnumber],  Item.DepartmentID, Department.code AS DepartmentCode , Department.Name AS DepartmentName, Item.CategoryID, Category.Code AS CategoryCode, Category.Name AS CategoryName ,[Transaction].[TIME] FROM RR_SerialEntry A WITH(NOLOCK)   INNER JOIN Item  WITH(NOLOCK) ON A.ItemID = Item.ID   INNER JOIN [pop_RRBBItemsVw]  WITH(NOLOCK) ON A.ItemID = [pop_RRBBItemsVw].ID  INNER JOIN RRBB_ItemSerialProperties WITH(NOLOCK) on A.ID=RRBB_ItemSerialProperties.RRSerialid   LEFT OUTER JOIN [transaction] ON [transaction].[transactionnumber] = A.TransactionEntryID  LEFT OUTER JOIN [pop_RRBBTransaction] ON [transaction].[transactionnumber] = pop_RRBBTransaction.transactionnumber   LEFT OUTER JOIN Category ON Item.CategoryID = Category.ID  LEFT OUTER JOIN Department ON Item.DepartmentID = Department.ID  LEFT JOIN Customer  WITH(NOLOCK) ON [Transaction].CustomerID = Customer.ID ";
		rrQuery query = new rrQuery(COLUMNS);
		// Status 0 is the value the serial-number report labels Available, so only serials in that
		// state are listed.
		query.Filters = "A.Status = 0";

		// Create the table, named after the template
		rrTable tbl = new rrTable(TEMPLATE_NAME, TITLE, "ID");

		// Add the columns of the table from the table schema
		Manager.BRule.TableSchema.AddColumns(tbl, "BBSTOCK");

		// Create the table view with our table
		rrTableView tblView = new rrTableView(tbl);
		tblView.Query = query;
		tblView.SortColumn = "Item.ItemLookupCode";
		tblView.FilterColumn = "Item.ItemLookupCode";

		return tblView;
	}

}

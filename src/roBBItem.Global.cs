/*
 * Defines the buyback serial-number report. The title comes from a resource string. GetTableView
 * builds one query over serial entries, joined to items, buyback properties, transactions and
 * customers. It binds that query to a table whose columns come from the BBITEM schema, sorted and
 * filtered by item lookup code.
 */
using MELDADEX.APP.Resources;
using MELDADEX.RMSPOP.DB;
using MELDADEX.POP.RP;

class roBBItem : roBase
{
    private const string TEMPLATE_NAME = "BBItem";
    /// <summary>
    /// Read once when each instance is built; the same text serves as ReportTitle and as the table
    /// caption.
    /// </summary>
    string m_title = AppResource.RPT_BUYBACK_SERIAL_NO;
    internal roBBItem(ReportMgt rm) : base(rm)
    {
    }

    public override string ReportTitle
    {
        get { return m_title; }
    }

    public override string TemplateName
    {
        get { return TEMPLATE_NAME; }
    }

    protected override rrTableView GetTableView()
    {
        // The text starts at the column list and carries its own FROM clause, with no SELECT
        // keyword. Status maps 0 to Available, 1 to Sold and 2 to Transferred Out; any other
        // value, NULL included, becomes Offline.
        const string COLUMNS = @" A.id,A.SerialNumber,Item.ItemLookupCode,Item.Description,  CASE WHEN A.Status = 0 THEN 'Available' WHEN A.Status = 1  THEN 'Sold' WHEN  A.Status = 2 THEN 'Transferred Out' ELSE 'Offline' END as Status,  RRBB_ItemSerialProperties.ActualCost,RRBB_ItemSerialProperties.ReSalePrice,RRBB_ItemSerialProperties.Notes ,  A.TransactionEntryID as [Transactionnumber],[Transaction].Time,Customer.AccountNumber,Customer.LastName + ', ' +  Customer.FirstName AS CustomerName,Item.Inactive ,[Transaction].[TIME] FROM RR_SerialEntry A WITH(NOLOCK)  INNER JOIN Item  WITH(NOLOCK) ON A.ItemID = Item.ID  INNER JOIN [pop_RRBBItemsVw]  WITH(NOLOCK) ON A.ItemID = [pop_RRBBItemsVw].ID  LEFT JOIN RRBB_ItemSerialProperties WITH(NOLOCK) on A.ID=RRBB_ItemSerialProperties.RRSerialid  LEFT JOIN [Transaction]  WITH(NOLOCK) ON A.TransactionEntryID  = [Transaction].TransactionNumber   LEFT OUTER JOIN [pop_RRBBTransaction] ON [transaction].[transactionnumber] = pop_RRBBTransaction.transactionnumber   LEFT JOIN Batch WITH(NOLOCK) ON [Transaction].BatchNumber = Batch.BatchNumber  LEFT JOIN Customer  WITH(NOLOCK) ON [Transaction].CustomerID = Customer.ID ";
		rrQuery query = new rrQuery(COLUMNS);
		query.Filters = "";

		// Create the table, named after the template
		rrTable tbl = new rrTable(TEMPLATE_NAME, m_title, "ID");

		// Add the columns of the table from the table schema
		Manager.BRule.TableSchema.AddColumns(tbl, "BBITEM");

		// Create the table view with our table
		rrTableView tblView = new rrTableView(tbl);
		tblView.Query = query;
		tblView.SortColumn = "Item.ItemLookupCode";
		tblView.FilterColumn = "Item.ItemLookupCode";

		return tblView;
	}

}

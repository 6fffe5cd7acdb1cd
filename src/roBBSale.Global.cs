/*
 * Builds the buyback sale report view. It picks SQL expressions for profit and profit ratio from
 * the store's tax system and its tax-on-return and tax-on-sell settings. It splices them into one
 * select over serial history, joined to transaction entries, items, serial entries and buyback
 * serial properties. It then wraps that query in a table view whose columns come from the "BBSALE"
 * schema, sorted and filtered by item lookup code.
 */
using System;
using MELDADEX.APP.Core.Shared.Contracts;
using MELDADEX.RMSPOP.DB;
using MELDADEX.POP.RP;

class roBBSale : roBase
{
	private const string TITLE = "Buyback sale";
	private const string TEMPLATE_NAME = "BBSale";
	public int salereport = 0;
	internal roBBSale(ReportMgt rm) : base(rm)
    {
    }

    public override string ReportTitle
    {
        get { return MELDADEX.APP.Resources.AppResource.RPT_BUYBACK_SALE; }
    }

    public override string TemplateName
    {
        get { return TEMPLATE_NAME; }
    }

    protected override rrTableView GetTableView()
    {
		string COLUMNS = "";
		string profitloss = "";
		string profitlossratio = "";
		// With the BI tax system, price and cost are compared as stored and no sales tax is taken
		// out.
		bool istaxinc = GetRM().BRule.Session.Store.TaxSystem == TaxSystemEnum.BI;
		if (istaxinc)
		{
			profitloss = " Transactionentry.Price - RRBB_ItemSerialProperties.ActualCost ";
			// NULLIF turns a zero price into NULL, so the ratio becomes NULL rather than a
			// divide-by-zero error; for example, price 100 and cost 60 give 40 and 0.4.
			profitlossratio = " (Transactionentry.Price - RRBB_ItemSerialProperties.ActualCost)/ NULLIF(Transactionentry.Price, 0) ";
		}
		else
		{
			// The four branches cover every combination of the two flags. Tax on sell takes the
			// entry's own sales tax off the sale price. Tax on return takes the sales tax of TE,
			// the left-joined entry linked from the serial properties, off the actual cost.
			if(GetRM().BRule.Configuration.TaxonReturn & GetRM().BRule.Configuration.TaxonSell)
			{
				profitloss = " ( Transactionentry.Price - Transactionentry.salestax ) - ( RRBB_ItemSerialProperties.ActualCost -TE.salestax ) ";
				profitlossratio = " ( (Transactionentry.Price- Transactionentry.salestax )  -( RRBB_ItemSerialProperties.ActualCost-TE.salestax ))/ NULLIF(Transactionentry.Price - Transactionentry.salestax, 0)  ";
				
			}
			else if(!GetRM().BRule.Configuration.TaxonReturn & GetRM().BRule.Configuration.TaxonSell)
			{
				profitloss = " ( Transactionentry.Price - Transactionentry.salestax ) - RRBB_ItemSerialProperties.ActualCost ";
				profitlossratio = " (( Transactionentry.Price - Transactionentry.salestax )- RRBB_ItemSerialProperties.ActualCost)/ NULLIF(Transactionentry.Price - Transactionentry.salestax, 0)";
				
			}
			else if(GetRM().BRule.Configuration.TaxonReturn & !GetRM().BRule.Configuration.TaxonSell)
			{
				profitloss = " Transactionentry.Price - ( RRBB_ItemSerialProperties.ActualCost -TE.salestax )";
				profitlossratio = " (Transactionentry.Price - ( RRBB_ItemSerialProperties.ActualCost -TE.salestax ))/ NULLIF(Transactionentry.Price, 0) ";
			
				
			}
			else
			{
				profitloss = " Transactionentry.Price - RRBB_ItemSerialProperties.ActualCost ";
				profitlossratio = " (Transactionentry.Price - ( RRBB_ItemSerialProperties.ActualCost))/ NULLIF(Transactionentry.Price, 0) ";
			}
		}

		// Rows with a negative quantity report zero profit and ratio and a blank resale price;
		// str1 and str2 are placeholders filled in below.
		COLUMNS = "  A.Id ,Item.Id as ItemId,Transactionentry.Quantity , RR_SerialEntry.SerialNumber   ,Item.ItemLookupCode,Item.Description,      RRBB_ItemSerialProperties.ActualCost as ActualCost ,     RRBB_ItemSerialProperties.ReSalePrice  as ReSalePrice ,    case when Transactionentry.Quantity  < 0 then '' else Transactionentry.Price end as ActualReSalePrice ,    case when Transactionentry.Quantity  < 0 then 0 else str1 end as Profitloss ,   case when Transactionentry.Quantity  < 0 then 0 else str2 end as ProfitlossPer ,    RRBB_ItemSerialProperties.Notes , Transactionentry.[transactionnumber]   ,  Item.DepartmentID, Department.code AS DepartmentCode , Department.Name AS DepartmentName, Item.CategoryID,   Category.Code AS CategoryCode, Category.Name AS CategoryName  ,Customer.AccountNumber ,reasoncode.code as Returnreasoncode , reasoncode.description as Returnreasoncodedesc , [transaction].Time     from RR_Serialhistory A    inner join Transactionentry on Transactionentry.id =A.TEId   inner join [pop_RRBBItemsVw] on Transactionentry.ItemID = [pop_RRBBItemsVw].ID    inner join Item  WITH(NOLOCK) ON Transactionentry.ItemID  = Item.ID    inner join RR_SerialEntry on RR_SerialEntry.id = A.Serialentryid   inner join RRBB_ItemSerialProperties  on A.Serialentryid=RRBB_ItemSerialProperties.RRSerialid   inner join [transaction] ON [transaction].[transactionnumber] = Transactionentry.[transactionnumber]   inner join [pop_RRBBTransaction] ON [pop_RRBBTransaction].[transactionnumber] = Transactionentry.[transactionnumber]   left outer join Transactionentry TE on TE.id = RRBB_ItemSerialProperties.Transactionentryid    LEFT OUTER JOIN Category ON Item.CategoryID = Category.ID     LEFT OUTER JOIN Department ON Item.DepartmentID = Department.ID     LEFT OUTER JOIN reasoncode ON transactionentry.returnreasoncodeID = reasoncode.ID     LEFT  OUTER JOIN Customer  WITH(NOLOCK) ON [Transaction].CustomerID = Customer.ID ";
		// Replace works on the raw text, so str1 and str2 must not appear anywhere else in the
		// query.
		COLUMNS=COLUMNS.Replace("str1", profitloss);
		COLUMNS=COLUMNS.Replace("str2", profitlossratio);
        rrQuery query = new rrQuery(COLUMNS);
		
        // Keeps only serial history rows whose reference type is 1.
        query.Filters = " A.Referencetype =1 ";
		// Create the table, named after the template
		rrTable tbl = new rrTable(TEMPLATE_NAME, TITLE, "ID");

		// Add the columns of the table from the table schema
		Manager.BRule.TableSchema.AddColumns(tbl, "BBSALE");
		
		// Create the table view with our table
		rrTableView tblView = new rrTableView(tbl);
		tblView.Query = query;
		// Sort and filter use the table-qualified column name, matching the Item table in the
		// query.
		tblView.SortColumn = "Item.ItemLookupCode";
		tblView.FilterColumn = "Item.ItemLookupCode";
		
		return tblView;
	}
}

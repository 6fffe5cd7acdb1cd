/*
 * Builds the item configuration report. One query lists items with their department, category and
 * supplier codes and their POA purchase settings. The purchase tax and purchase unit are worked
 * out in SQL from those settings, and only active items are kept. The query is bound to an
 * ITEM-schema table, sorted by lookup code and filtered on it.
 */
using MELDADEX.RMSPOP.DB;
using MELDADEX.POP.RP;

namespace MELDADEX.POP.RP
{
	/// <summary>
	/// Item configuration report
	/// Lists active items with their POA settings
	/// </summary>
	public class roConfigItem: roBase
	{
		private const string TITLE = "Item Configuration";

		/// <summary>
		/// Initialize report object
		/// </summary>
		/// <param name="rm">Report manager</param>
		internal roConfigItem(ReportMgt rm): base(rm)
		{
		}

		/// <summary>
		/// Report title
		/// </summary>
		public override string ReportTitle
		{
			get { return MELDADEX.APP.Resources.AppResource.RPT_ITEM_CONFIG; }
		}


		private const string TEMPLATE_NAME = "ConfigItem";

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
			// POA_Item is LEFT JOINed, so an item with no POA row still appears: PurchTaxID falls
			// back to A.TaxID and the ISNULL columns read 0. PurchTaxID also falls back when
			// TaxGroupID is -1; for example, TaxGroupID -1 with TaxID 5 gives 5.
			const string COLUMNS = "A.ID, A.ItemLookupCode, A.ItemType, " +
			                       "A.Description, A.DepartmentID, Department.code AS DepartmentCode, " +
                               "A.CategoryID, Category.Code AS CategoryCode, A.BinLocation, " +
                               "A.Cost, A.LastCost, A.ReplacementCost, A.Price, A.TaxID, " +
                               "A.ReorderPoint, A.RestockLevel, A.SupplierID, " +
                               "Supplier.Code AS SupplierCode, A.ExtendedDescription, " +
                               "A.SubDescription1, A.SubDescription2, A.SubDescription3, A.Weight, A.TareWeight, " +
                               "A.DoNotOrder, POA_Item.ExtCode, " +
														"CASE WHEN POA_Item.TaxGroupID IS NULL OR POA_Item.TaxGroupID = -1 THEN " +
															"A.TaxID " +
														"ELSE " +
															"POA_Item.TaxGroupID " +
														"END AS PurchTaxID, " +
														"ISNULL(POA_Item.ChildReorder, 0) AS ChildReorder, " +
														"ISNULL(POA_Item.UnitOfMeasure, 0) AS UnitOfMeasure, " +
														"ISNULL(" +
																					"CASE POA_Item.PurchaseUOM " +
																						"WHEN 1 THEN POA_Item.PurchUOMID1 " +
																						"WHEN 2 THEN POA_Item.PurchUOMID2 " +
																						"WHEN 3 THEN POA_Item.PurchUOMID3 " +
																						"ELSE POA_Item.UnitOfMeasure " +
																					"END" +
														      ", 0) AS PurchaseUOMID, " +
														"ISNULL(" +
																					"CASE POA_Item.PurchaseUOM " +
																						"WHEN 1 THEN POA_Item.PurchQtyUOM1 " +
																						"WHEN 2 THEN POA_Item.PurchQtyUOM2 " +
																						"WHEN 3 THEN POA_Item.PurchQtyUOM3 " +
																						"ELSE 0 " +
																					"END" +
														     ", 0) AS PurchaseUOMQty, " +
														"ISNULL(POA_Item.PurchaseUOM, 0) AS PurchaseUOM, " +
														"POA_Item.PurchUOMID1, POA_Item.PurchQtyUOM1, POA_Item.PurchUOMID2, POA_Item.PurchQtyUOM2, POA_Item.PurchUOMID3, POA_Item.PurchQtyUOM3, " +
														"POA_Item.LastUpdated " +
														"FROM Item A " +
														"LEFT OUTER JOIN POA_Item ON A.ID = POA_Item.ID " +
														"LEFT OUTER JOIN Category ON A.CategoryID = Category.ID " +
                               "LEFT OUTER JOIN Department ON A.DepartmentID = Department.ID " +
                               "LEFT OUTER JOIN Supplier ON A.SupplierID = Supplier.ID";
			// In COLUMNS, PurchaseUOM selects one of the three purchase slots: a value of 2 with
			// PurchUOMID2 7 and PurchQtyUOM2 12 gives PurchaseUOMID 7 and PurchaseUOMQty 12. Any
			// other value, NULL included, gives the base UnitOfMeasure and a quantity of 0, and
			// NULL results become 0.
			rrQuery query = new rrQuery(COLUMNS);
			// Only items whose Inactive equals 0 are listed; a NULL Inactive also fails this test.
			query.Filters = "(A.Inactive = 0)";
		
			// Create the table, named after the template
			rrTable tbl = new rrTable(TEMPLATE_NAME, TITLE, "ID");

			// Add the columns of the table from the table schema
			Manager.BRule.TableSchema.AddColumns(tbl, "ITEM");
			
			// Create the table view with our table
			rrTableView tblView = new rrTableView(tbl);
			tblView.Query = query;

			// Specify the Sort column specified when creating query
			tblView.SortColumn = "A.ItemLookupCode";
			// The sort column carries the A alias while the filter column uses the bare name.
			tblView.FilterColumn = "ItemLookupCode";
			
			return tblView;
		}

	}
}

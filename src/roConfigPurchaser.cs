using MELDADEX.RMSPOP.DB;
using MELDADEX.POP.RP;

namespace MELDADEX.POP.RP
{
	/// <summary>
	/// Purchaser configuration report
	/// Lists POA purchasers
	/// </summary>
	public class roConfigPurchaser: roBase
	{
		private const string TITLE = "Purchaser Configuration";

		/// <summary>
		/// Initialize report object
		/// </summary>
		/// <param name="rm">Report manager</param>
		internal roConfigPurchaser(ReportMgt rm): base(rm)
		{
		}

		/// <summary>
		/// Report title
		/// </summary>
		public override string ReportTitle
		{
			get { return MELDADEX.APP.Resources.AppResource.RPT_PURCHASE_CONFIG; }
		}

		private const string TEMPLATE_NAME = "ConfigPurchaser";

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
			// The string holds the column list and FROM clause with no SELECT keyword. No filter
			// is set, so inactive purchasers are listed too.
			const string COLUMNS = "A.ID, A.Code, A.ExtCode, " +
			                       "A.Name, A.Telephone, A.EmailAddress, " +
			                       "A.Inactive, A.LastUpdated " +
			                       "FROM POA_Purchaser A";
			rrQuery query = new rrQuery(COLUMNS);
			
			// Create the table, named after the template
			rrTable tbl = new rrTable(TEMPLATE_NAME, TITLE, "ID");

			// Add the columns of the table from the table schema
			Manager.BRule.TableSchema.AddColumns(tbl, "PURCHASER");
			
			// Create the table view with our table
			rrTableView tblView = new rrTableView(tbl);
			tblView.Query = query;

			// Specify the Sort column specified when creating query
			tblView.SortColumn = "A.Code";
			// The filter takes the bare column name, while the sort keeps the alias A.
			tblView.FilterColumn = "Code";
			
			return tblView;
		}

	}
}

using MELDADEX.RMSPOP.DB;
using MELDADEX.POP.RP;

namespace MELDADEX.POP.RP
{
	/// <summary>
	/// Charge configuration report
	/// Lists POA charges
	/// </summary>
	public class roConfigCharge: roBase
	{
		private const string TITLE = "Charge Configuration";

		/// <summary>
		/// Initialize report object
		/// </summary>
		/// <param name="rm">Report manager</param>
		internal roConfigCharge(ReportMgt rm): base(rm)
		{
		}

		/// <summary>
		/// Report title
		/// </summary>
		public override string ReportTitle
		{
			get { return MELDADEX.APP.Resources.AppResource.RPT_CHARGE_CONFIG; }
		}

		private const string TEMPLATE_NAME = "ConfigCharge";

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
			// The string holds the column list and FROM clause with no SELECT keyword. ItemTax is
			// left joined, so a charge without a tax group still lists, with a null TaxCode.
			const string COLUMNS = "A.ID, A.Code, A.ExtCode, " +
			                       "A.Description, A.ExtendedDescription, A.TaxGroupID, " +
			                       "ItemTax.Code AS TaxCode, A.Priority, A.Assignment, " +
			                       "A.Inactive, A.LastUpdated " +
			                       "FROM POA_Charge A " +
			                       "LEFT OUTER JOIN ItemTax ON A.TaxGroupID = ItemTax.ID";
			// No filter is set, so inactive charges are listed too.
			rrQuery query = new rrQuery(COLUMNS);
			
			// Create the table, named after the template
			rrTable tbl = new rrTable(TEMPLATE_NAME, TITLE, "ID");

			// Add the columns of the table from the table schema
			Manager.BRule.TableSchema.AddColumns(tbl, "Charge");
			
			// Create the table view with our table
			rrTableView tblView = new rrTableView(tbl);
			tblView.Query = query;

			// Specify the Sort column specified when creating query
			tblView.SortColumn = "A.Code";
			// The filter uses the bare column name, while the sort keeps the alias A.
			tblView.FilterColumn = "Code";
			
			return tblView;
		}

	}
}

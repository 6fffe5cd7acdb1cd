using MELDADEX.RMSPOP.DB;
using MELDADEX.POP.RP;

namespace MELDADEX.POP.RP
{
	/// <summary>
	/// Payment term configuration report
	/// Lists POA payment terms
	/// </summary>
	public class roConfigPayTerm: roBase
	{
		private const string TITLE = "Payment Term Configuration";

		/// <summary>
		/// Initialize report object
		/// </summary>
		/// <param name="rm">Report manager</param>
		internal roConfigPayTerm(ReportMgt rm): base(rm)
		{
		}

		/// <summary>
		/// Report title
		/// </summary>
		public override string ReportTitle
		{
			get { return MELDADEX.APP.Resources.AppResource.RPT_PAYMENT_TERM_CONFIG; }
		}

		private const string TEMPLATE_NAME = "ConfigPayTerm";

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
			// is set, so inactive payment terms are listed too.
			const string COLUMNS = "A.ID, A.Code, A.ExtCode, " +
			                       "A.Name, A.Inactive FROM POA_PayTerm A";
			rrQuery query = new rrQuery(COLUMNS);
			
			// Create the table, named after the template
			rrTable tbl = new rrTable(TEMPLATE_NAME, TITLE, "ID");

			// Add the columns of the table from the table schema
			Manager.BRule.TableSchema.AddColumns(tbl, "PAYTERM");
			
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

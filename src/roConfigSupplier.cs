/*
 * Describes the supplier configuration report. GetTableView builds a ConfigSupplier table whose
 * columns come from the SUPPLIER schema, pairs it with a query over the Supplier rows, and sets
 * the sort and filter columns. ReportTitle and TemplateName expose the localized title and the
 * template name.
 */
using MELDADEX.RMSPOP.DB;

namespace MELDADEX.POP.RP
{
   public class roConfigSupplier : roBase
   {
      private const string CAPTION = "Supplier Configuration";
      private const string c_strTemplateName = "ConfigSupplier";

      internal roConfigSupplier( ReportMgt rm )
         : base( rm )
      {
      }

      public override string ReportTitle
      {
         get
         {
            return MELDADEX.APP.Resources.AppResource.RPT_SUPP_CONFIG;
         }
      }
      public override string TemplateName
      {
         get
         {

            return roConfigSupplier.c_strTemplateName;
         }
      }


      protected override rrTableView GetTableView()
      {
         rrTable oTable = new rrTable( c_strTemplateName, CAPTION, "ID" );
         Manager.BRule.TableSchema.AddColumns( oTable, "SUPPLIER" );

         rrTableView oTableView = new rrTableView( oTable );
         //Setup query
         rrQuery oQuery = new rrQuery( "A.ID, A.Code, A.SupplierName, A.ContactName, A.AccountNumber, A.Address1, A.Address2, A.City, A.Zip, A.State, A.Country, A.PhoneNumber, A.FaxNumber, A.EmailAddress, A.WebPageAddress, A.TaxNumber, A.CurrencyID, Currency.Code AS CurrencyCode, A.LastUpdated, A.Notes, POA_Supplier.ExtCode, POA_Supplier.GroupID, ISNULL(POA_Supplier.TaxGroupID, 0) AS TaxGroupID, ISNULL(POA_Supplier.MinOrderValue, 0) AS MinOrderValue, ISNULL(POA_Supplier.Inactive, 0) AS Inactive, POA_Supplier.PurchaserID, POA_Purchaser.Code AS PurchaserCode, POA_Supplier.ShipViaID, POA_ShipVia.Code AS ShipViaCode, POA_Supplier.PayTermID, POA_PayTerm.Code AS PayTermCode FROM Supplier A LEFT OUTER JOIN Currency ON A.CurrencyID = Currency.ID LEFT OUTER JOIN POA_Supplier ON A.ID = POA_Supplier.ID LEFT OUTER JOIN POA_Purchaser ON POA_Supplier.PurchaserID = POA_Purchaser.ID LEFT OUTER JOIN POA_ShipVia ON POA_Supplier.ShipViaID = POA_ShipVia.ID LEFT OUTER JOIN POA_PayTerm ON POA_Supplier.PayTermID = POA_PayTerm.ID" );
         // Every join in this query is LEFT OUTER, so a supplier with no POA_Supplier row still
         // appears. ISNULL then reports its TaxGroupID, MinOrderValue and Inactive as 0 instead of
         // NULL. Codes such as CurrencyCode or PurchaserCode stay NULL when the referenced ID has
         // no matching row.
         oTableView.Query = oQuery;

         // Sorting uses the aliased A.Code, while filtering names the bare Code column of the
         // table.
         oTableView.SortColumn = "A.Code";
         oTableView.FilterColumn = "Code";
         return oTableView;
      }
   }
}

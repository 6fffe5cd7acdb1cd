/*
 * Defines the purchase invoice report. GetTableView builds a PurchaseInvoice table from the
 * Invoice schema and queries POD_Invoice together with its supplier and purchaser codes. The
 * result is sorted and filtered by invoice number.
 */
using MELDADEX.RMSPOP.DB;

namespace MELDADEX.POP.RP
{
   public class roInvoice : roBase
   {
      private string CAPTION = "Invoice";

      public string TEMPLATE_NAME = "PurchaseInvoice";

      internal roInvoice( ReportMgt rm )
         : base( rm )
      {
      }


      public override string ReportTitle
      {
         get
         {

            return MELDADEX.APP.Resources.AppResource.INV_INVOICE;
         }
      }
      public override string TemplateName
      {
         get
         {
            return TEMPLATE_NAME;
         }
      }

      protected override rrTableView GetTableView()
      {
         rrTable oTable = new rrTable( TEMPLATE_NAME, CAPTION, "ID" );
         Manager.BRule.TableSchema.AddColumns( oTable, "Invoice" );

         rrTableView oTableView = new rrTableView( oTable );
         //Setup query
         rrQuery oQuery = new rrQuery( "A.ID, A.Number, A.Status,A.OrderNo, A.ShipTo,A.AddrTo, A.SupplierID, CASE WHEN (Supplier.Code IS NULL AND A.SupplierID <> 0) THEN CAST(A.SupplierID AS nvarchar) ELSE Supplier.Code END AS SupplierCode, A.SupplierInvNo, A.SupplierInvDate, A.DatePosted, A.Reference, A.PurchaserID, CASE WHEN (POA_Purchaser.Code IS NULL AND A.PurchaserID <> 0) THEN CAST(A.PurchaserID AS nvarchar) ELSE POA_Purchaser.Code END AS PurchaserCode FROM POD_Invoice AS A LEFT OUTER JOIN POA_Purchaser ON A.PurchaserID = POA_Purchaser.ID LEFT OUTER JOIN Supplier ON A.SupplierID = Supplier.ID" );

         // The query's CASE expressions fall back to the numeric ID when the referenced supplier
         // or purchaser row is missing. For example, SupplierID 42 with no Supplier row gives
         // SupplierCode '42', while SupplierID 0 with no row gives NULL.
         oTableView.Query = oQuery;
         oTableView.SortColumn = "A.Number";
         oTableView.FilterColumn = "A.Number";
         return oTableView;
      }
   }
}

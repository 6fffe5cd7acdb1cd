/*
 * Defines the overdue purchase order report and its parameter type. GetTableView builds an order
 * table from the ORDER schema and restricts the query to DocType 0, Status 1 and DelStatus other
 * than 5. It leaves SystFilters empty. GetData later fills that collection with a RequiredDate
 * cut-off taken from the rohOrderOverdueParam that GetParams creates. OptionPanel returns a new
 * pnlOrderOverdue on every access.
 */
using System;
using MELDADEX.RMSPOP.DB;

namespace MELDADEX.POP.RP
{
   public class roOrderOverdue : roBase
   {
      private const string c_strTemplateName = "OrderOverdue";
      private string CAPTION = MELDADEX.APP.Resources.AppResource.RPT_OVERDUE_PURCHASE_ORDERS;

      internal roOrderOverdue(ReportMgt rm)
         : base(rm)
      {
      }


      public override string ReportTitle
      {
         get
         {
            return CAPTION;
         }
      }
      public override string TemplateName
      {
         get
         {
            return c_strTemplateName;
         }
      }

      public override pnlReportBase OptionPanel
      {
         get
         {
            return new pnlOrderOverdue();
         }
      }
      protected override rrTableView GetTableView()
      {
         rrTable oTable = new rrTable( c_strTemplateName, CAPTION, "ID" );
         Manager.BRule.TableSchema.AddColumns( oTable, "ORDER" );

         rrTableView oTableView = new rrTableView( oTable );
         // The collection is created empty here so that GetData has something to clear and refill
         // on each run.
         oTableView.SystFilters = new rrFilterConditions();

         //Setup query
         rrQuery oQuery = new rrQuery("A.ID, A.StoreID, A.DocType, A.DocSource, A.DocOption, A.Number, A.Status, A.DelStatus, A.InvStatus, A.AllocationID, A.SupplierID, Supplier.Code AS SupplierCode, Supplier.SupplierName, A.SupplierTaxID AS SupplierTaxExempt, A.DateCreated, A.OrderDate, A.RequiredDate, A.DatePlaced, A.LocationType, A.LocationID, CASE WHEN (A.LocationType = 1) THEN Customer.AccountNumber ELSE NULL END AS LocationCode, A.Reference, A.AddrTo, A.ShipTo, A.PurchaserID, POA_Purchaser.Code AS PurchaserCode, POA_Purchaser.Name AS PurchaserName, A.Requisitioner, A.ShipViaID, POA_ShipVia.Code AS ShipViaCode, POA_ShipVia.Name AS ShipViaName, A.FOBPoint, A.Freight, A.PayTermID, POA_PayTerm.Code AS PayTermCode, POA_PayTerm.Name AS PayTermName, A.CurrencyID, Currency.Code AS CurrencyCode, A.ExchangeRate, A.InvDiscMode, A.InvDiscValue, A.Comment, A.ExternalDocNo, A.SupplierDocNo, A.TotalAmount, A.TotalTax FROM POD_Order A LEFT OUTER JOIN Supplier ON A.SupplierID = Supplier.ID LEFT OUTER JOIN Currency ON A.CurrencyID = Currency.ID LEFT OUTER JOIN POA_PayTerm ON A.PayTermID = POA_PayTerm.ID LEFT OUTER JOIN POA_ShipVia ON A.ShipViaID = POA_ShipVia.ID LEFT OUTER JOIN POA_Purchaser ON A.PurchaserID = POA_Purchaser.ID LEFT OUTER JOIN Customer ON A.LocationID = Customer.ID AND A.LocationType = 1" );

         oQuery.Filters = "(A.DocType = 0) AND (A.Status = 1) AND (A.DelStatus <> 5)";
         oTableView.Query = oQuery;
         oTableView.SortColumn = "A.Number";

         oTableView.FilterColumn = "OrderDate";

         return oTableView;
      }
      /// <summary>
      /// Clearing first keeps a repeated run from stacking a second RequiredDate condition. If
      /// WorkDate is left at its default, the condition limits RequiredDate to dates up to today.
      /// Params must hold a rohOrderOverdueParam, the type GetParams creates, or the cast throws
      /// InvalidCastException.
      /// </summary>
      public override bool GetData()
      {
         TableView.SystFilters.Clear();
         TableView.SystFilters.Add(new rrFilterCondition(TableView.Table["RequiredDate"], rrFilterComparisionOperator._To, ((rohOrderOverdueParam)Params).WorkDate));
         
         return base.GetData();
      }
      public override rohParamBase GetParams()
      {
         return new rohOrderOverdueParam();
      }
   }

   /// <summary>
   /// Carries the overdue report's cut-off date, which defaults to the date on which the object is
   /// constructed.
   /// </summary>
   public class rohOrderOverdueParam : rohParamBase
   {
      DateTime _WorkDate = DateTime.Today;
      public DateTime WorkDate
      {
         get { return _WorkDate; }
         set { _WorkDate = value; }
      }
   }
}

/*
 * Defines the purchase order listing report, which also serves transfer-in and transfer-out
 * documents. The two-argument constructor records the PurchaseOrderType and swaps the caption and
 * template name for the adjustment and refund types, then calls RefreshTableView. GetTableView
 * uses the same type to choose the DocType filter on a shared POD_Order query, and it seeds a
 * one-month OrderDate range.
 */
using System;
using MELDADEX.RMSPOP.DB;

namespace MELDADEX.POP.RP
{
   public class roOrderPurchase : roBase
   {
      private string CAPTION = MELDADEX.APP.Resources.AppResource.INV_PURCHASE_ORDERS;

      /// <summary>
      /// GetTableView reads this field to pick the DocType filter. It stays at _Order unless the
      /// two-argument constructor sets it.
      /// </summary>
      public MELDADEX.APP.Core.Shared.Contracts.PurchaseOrderType _DocType = APP.Core.Shared.Contracts.PurchaseOrderType._Order;

      public string TEMPLATE_NAME = "OrderPurchase";

      internal roOrderPurchase(ReportMgt rm)
         : base(rm)
      {
      }


      internal roOrderPurchase( ReportMgt rm, MELDADEX.APP.Core.Shared.Contracts.PurchaseOrderType DocType )
         : base( rm )
      {
         _DocType = DocType;
         // Any type other than _Adjustment or _Refund keeps the purchase order caption and the
         // OrderPurchase template. All three fields are set before RefreshTableView because
         // GetTableView reads them.
         switch (DocType)
         {
            case APP.Core.Shared.Contracts.PurchaseOrderType._Adjustment :
               {
                  CAPTION = MELDADEX.APP.Resources.AppResource.LBL_TRANSFER_IN;
                  TEMPLATE_NAME = "TransferIn";
                  break;
               }
            case APP.Core.Shared.Contracts.PurchaseOrderType._Refund :
               {
                  CAPTION = MELDADEX.APP.Resources.AppResource.LBL_TRANSFER_OUT;
                  TEMPLATE_NAME = "TransferOut";
                  break;
               }
            default: break;
         }
         RefreshTableView();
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
            return TEMPLATE_NAME;
         }
      }

      protected override rrTableView GetTableView()
      {
         rrTable oTable = new rrTable( TEMPLATE_NAME, CAPTION, "ID" );
         // Loads the columns from the ORDER schema, as the overdue order report also does.
         Manager.BRule.TableSchema.AddColumns( oTable, "ORDER" );

         rrTableView oTableView = new rrTableView( oTable );
         //Setup query
         rrQuery oQuery = new rrQuery( "A.ID, A.StoreID, A.DocType, A.DocSource, A.DocOption, A.Number, A.Status, A.DelStatus, A.InvStatus, A.AllocationID, A.SupplierID, Supplier.Code AS SupplierCode, Supplier.SupplierName, A.SupplierTaxID AS SupplierTaxExempt, A.DateCreated, A.OrderDate, A.RequiredDate, A.DatePlaced, A.LocationType, A.LocationID, CASE WHEN (A.LocationType = 1) THEN Customer.AccountNumber ELSE NULL END AS LocationCode, A.Reference, A.AddrTo, A.ShipTo, A.PurchaserID, POA_Purchaser.Code AS PurchaserCode, POA_Purchaser.Name AS PurchaserName, A.Requisitioner, A.ShipViaID, POA_ShipVia.Code AS ShipViaCode, POA_ShipVia.Name AS ShipViaName, A.FOBPoint, A.Freight, A.PayTermID, POA_PayTerm.Code AS PayTermCode, POA_PayTerm.Name AS PayTermName, A.CurrencyID, Currency.Code AS CurrencyCode, A.ExchangeRate, A.InvDiscMode, A.InvDiscValue, A.Comment, A.ExternalDocNo, A.SupplierDocNo, A.TotalAmount, A.TotalTax FROM POD_Order A LEFT OUTER JOIN Supplier ON A.SupplierID = Supplier.ID LEFT OUTER JOIN Currency ON A.CurrencyID = Currency.ID LEFT OUTER JOIN POA_PayTerm ON A.PayTermID = POA_PayTerm.ID LEFT OUTER JOIN POA_ShipVia ON A.ShipViaID = POA_ShipVia.ID LEFT OUTER JOIN POA_Purchaser ON A.PurchaserID = POA_Purchaser.ID LEFT OUTER JOIN Customer ON A.LocationID = Customer.ID AND A.LocationType = 1" );
         // The type maps to a DocType value: _Order gives 0, _Adjustment gives 2 and _Refund gives
         // 3. A type that is not listed leaves Filters unassigned at this step.
         switch (_DocType)
         {
            case APP.Core.Shared.Contracts.PurchaseOrderType._Adjustment :
               {
                  //Inventory Adjustment for TransferIn
                  oQuery.Filters = "(A.DocType = 2)";
                  break;
               }
            case APP.Core.Shared.Contracts.PurchaseOrderType._Refund :
               {
                  //Inventory Adjustment for TransferOut
                  oQuery.Filters = "(A.DocType = 3)";
                  break;
               }
            case APP.Core.Shared.Contracts.PurchaseOrderType._Order:
               {
                  oQuery.Filters = "(A.DocType = 0)";
                  break;
               }
         }
         oTableView.Query = oQuery;

         oTableView.SortColumn = "A.Number";
         oTableView.FilterColumn = "OrderDate";
         // OrderDate starts limited to the month that ends today, so 15 May gives a range from 15
         // April to 15 May. Both dates are fixed at the moment the view is built.
         oTableView.UserFilters.Add( new rrFilterCondition( oTable["OrderDate"], rrFilterComparisionOperator._Range, DateTime.Today.AddMonths( -1 ), DateTime.Today ) );

         return oTableView;
      }
   }
}

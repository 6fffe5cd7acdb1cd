/*
 * Defines the purchase order cost analysis report, which compares ordered and invoiced prices line
 * by line. GetTableView joins each order entry to its invoice entries and derives a per-line cost
 * difference. It limits the rows to the document type held in _DocType and seeds a one-month
 * OrderDate range as a user filter.
 */
using System;
using MELDADEX.RMSPOP.DB;
using MELDADEX.APP.Core.Shared.Contracts;

namespace MELDADEX.POP.RP
{
   public class roOrderCostCalculation : roBase
   {
      public string REPORT_TITLE = "Purchase Orders Cost Analysis";

      public string TEMPLATE_NAME = "CostAnalysis";

      private PurchaseOrderType _DocType = PurchaseOrderType._Order;

      internal roOrderCostCalculation(ReportMgt rm)
         : base(rm)
      {
      }
      /// <summary>
      /// GetTableView reads _DocType, so the field is assigned before RefreshTableView runs. The
      /// one-argument constructor leaves it at _Order.
      /// </summary>
      internal roOrderCostCalculation( ReportMgt rm, PurchaseOrderType DocType )
         : base( rm )
      {
         _DocType = DocType;
         RefreshTableView();
      }

      public override string ReportTitle
      {
         get
         {
            return MELDADEX.APP.Resources.AppResource.RPT_PURCHASE_ORDER_COST;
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
         rrTable oTable = new rrTable( TEMPLATE_NAME, REPORT_TITLE, "ID" );
         Manager.BRule.TableSchema.AddColumns( oTable, "CostAnalysis" );

         rrTableView oTableView = new rrTableView( oTable );
         //Setup query
         rrQuery oQuery = new rrQuery( "  A.Number,POD_invoice.Number As InvoiceNumber, A.SupplierID, Supplier.Code AS SupplierCode, Supplier.SupplierName, A.OrderDate, A.RequiredDate, A.DatePlaced,POD_invoice.DateCreated , A.Status, A.DelStatus, A.InvStatus, POD_OrderEntry.EntryType, CASE WHEN (POD_OrderEntry.EntryType = 1) THEN ItemClass.ItemLookupCode WHEN (POD_OrderEntry.EntryType = 2) THEN Item.ItemLookupCode WHEN (POD_OrderEntry.EntryType = 3) THEN POA_Charge.Code ELSE NULL END AS EntryCode, POD_OrderEntry.Description, POD_OrderEntry.Quantity as QuantityOrdered,Pod_invoiceentry.Quantity as QuantityInv , POD_OrderEntry.UnitCost as OrderPrice ,Pod_invoiceentry.UnitCost as InvoicePrice,  (Pod_invoiceentry.UnitCost-POD_OrderEntry.UnitCost) as CostDifference FROM POD_Order AS A INNER JOIN POD_OrderEntry  ON POD_OrderEntry.OrderID = A.ID INNER JOIN Pod_invoiceentry  ON Pod_invoiceentry.OrderEntryID = POD_OrderEntry.ID LEFT OUTER JOIN POD_invoice  ON POD_invoice.ID = Pod_invoiceentry.invoiceID LEFT OUTER JOIN Supplier ON A.SupplierID = Supplier.ID LEFT OUTER JOIN ItemClass ON POD_OrderEntry.EntryID = ItemClass.ID AND POD_OrderEntry.EntryType = 1 LEFT OUTER JOIN Item ON POD_OrderEntry.EntryID = Item.ID AND POD_OrderEntry.EntryType = 2 LEFT OUTER JOIN POA_Charge ON POD_OrderEntry.EntryID = POA_Charge.ID AND POD_OrderEntry.EntryType = 3 " );
         // The INNER JOINs keep only order lines that have at least one invoice entry, so a line
         // invoiced twice gives two rows. EntryCode comes from ItemClass, Item or POA_Charge for
         // EntryType 1, 2 or 3. CostDifference is the invoice unit cost minus the order unit cost,
         // for example 12.50 - 12.00 = 0.50.
         oQuery.Filters = "(A.DocType = " + (int)this._DocType + ")";
         oTableView.Query = oQuery;

         oTableView.FilterColumn = "OrderDate";
         // The default range runs from one month before today up to today and is computed each
         // time the view is built. AddMonths clamps the day, so on 31 March the range starts on
         // the last day of February.
         oTableView.UserFilters.Add( new rrFilterCondition( oTable["OrderDate"], rrFilterComparisionOperator._Range, DateTime.Today.AddMonths( -1 ), DateTime.Today ) );

         return oTableView;
      }
   }
}

/*
 * Builds the purchase receipt line report. GetTableView reads receipt entries from the receipt
 * entry view and joins them to their order entries and to supplier, user, location, currency,
 * purchaser, shipping, unit, tax and item details. It keeps document type 0, adds the RECEIPTENTRY
 * schema columns and sorts by receipt and line. A default filter shows lines posted in the last
 * month.
 */
using System;
using RMS = MELDADEX.RMSPOP.DB;

namespace MELDADEX.POP.RP
{
    public class roOrderReceiptDetail : roBase
    {
        /// <summary>
        /// Given to the rrTable as its title; the ReportTitle property returns resource text
        /// instead.
        /// </summary>
        const string REPORT_TITLE = "Purchase Receipts Detail";
        const string TEMPLATE_NAME = "OrderReceiptDetail";

        internal roOrderReceiptDetail(ReportMgt rm) : base(rm)
        {
        }

        public override string ReportTitle
        {
            get { return MELDADEX.APP.Resources.AppResource.RPT_PURCHASE_RECEIPT_DETAIL; }
        }

        public override string TemplateName
        {
            get { return TEMPLATE_NAME; }
        }

        protected override RMS.rrTableView GetTableView()
        {
            RMS.rrTable tab;
            RMS.rrTableView tabView;
            // EntryCode and ItemType come from Item only when EntryType is 2, which matches the
            // Item join's condition; other entries get NULL and 0. The inner join to
            // POD_OrderEntry drops any receipt line whose OrderEntryID has no order entry row, so
            // only lines tied to an order line are listed.
            RMS.rrQuery qry = new RMS.rrQuery(
                "A.Number, A.LineNumber AS LineSort, A.EntryType, "+
                "CASE WHEN (A.EntryType = 2) "+
                    "THEN Item.ItemLookupCode " +
                    "ELSE NULL " +
                "END AS EntryCode, A.ID, A.ReceiptID, A.StoreID, " +
                "A.DocType, A.DocOption, A.Status, A.OrderID, A.SupplierID, Supplier.Code AS SupplierCode, Supplier.SupplierName, A.UserID, Cashier.Number AS UserNumber, "+
                "Cashier.Name AS UserName, A.DatePosted, A.OrderDate, A.RequiredDate, A.LocationType, A.LocationID," +
                "CASE WHEN (A.LocationType = 1) " +
                    "THEN Customer.AccountNumber " +
                    "ELSE NULL " +
                    "END AS LocationCode, A.Reference, A.AddrTo, A.ShipTo, A.PurchaserID, POA_Purchaser.Code AS PurchaserCode, POA_Purchaser.Name AS PurchaserName, A.Requisitioner, A.ShipViaID, POA_ShipVia.Code AS ShipViaCode, " +
                "POA_ShipVia.Name AS ShipViaName, A.FOBPoint, A.Freight, A.CurrencyID, Currency.Code AS CurrencyCode, A.ExchangeRate, A.InvDiscValue, A.SupplierDelNo, A.SupplierDelDate, A.EntryID, A.ItemTaxID, ItemTax.Code AS ItemTaxCode, " +
                "CASE WHEN (A.EntryType = 2) " +
                    "THEN Item.ItemType " +
                    "ELSE 0 " +
                    "END AS ItemType, A.OrderNumber, A.Description, A.UOMID, POA_UOM.Code AS UOMCode, A.Quantity, A.QtyInvoiced, A.QtyPerUOM, A.UnitCost, A.LineDiscRate, A.UnitCostRMS, A.UnitCostInv, A.OrderEntryID, A.InventoryOfflineID, A.Comment, " +
                "A.Correction FROM " +
                "POD_ReceiptEntryVw A INNER JOIN "+
                "POD_OrderEntry  ON POD_OrderEntry.ID=A.OrderEntryID "+
                "LEFT OUTER JOIN POA_Charge ON POD_OrderEntry.EntryID = POA_Charge.ID LEFT OUTER JOIN Supplier ON A.SupplierID = Supplier.ID LEFT OUTER JOIN Cashier ON A.UserID = Cashier.ID LEFT OUTER JOIN " +
                "Customer ON A.LocationID = Customer.ID AND A.LocationType = 1 LEFT OUTER JOIN Currency ON A.CurrencyID = Currency.ID LEFT OUTER JOIN POA_Purchaser ON A.PurchaserID = POA_Purchaser.ID LEFT OUTER JOIN POA_ShipVia ON A.ShipViaID = POA_ShipVia.ID " +
                "LEFT OUTER JOIN  POA_UOM ON A.UOMID = POA_UOM.ID LEFT OUTER JOIN ItemTax ON A.ItemTaxID = ItemTax.ID LEFT OUTER JOIN  Item ON A.EntryID = Item.ID AND A.EntryType = 2 ");
            qry.Filters = "(A.DocType = 0)";
            tab = new RMS.rrTable(TEMPLATE_NAME, REPORT_TITLE, "ID");
            Manager.BRule.TableSchema.AddColumns(tab, "RECEIPTENTRY");
            tabView = new RMS.rrTableView(tab);
            tabView.Query = qry;
            // Read as select-list positions, these are Number, LineSort, EntryType and EntryCode,
            // so lines group by receipt and follow line order.
            tabView.SortColumn = "1, 2, 3, 4";
            tabView.FilterColumn = "DatePosted";
            // Filters on the posting date rather than the order date, from one month before today
            // through today.
            tabView.UserFilters.Add(new RMS.rrFilterCondition(tab["DatePosted"], RMS.rrFilterComparisionOperator.Between, DateTime.Today.AddMonths(-1), DateTime.Today));
            return tabView;
        }
    }
}

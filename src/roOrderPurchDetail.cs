/*
 * Defines the purchase order line report, which can also show transfer-in or transfer-out lines.
 * The constructor picks the document type and, for transfers, the title and template. GetTableView
 * then builds one query over the order entry view, with joins for supplier, currency, terms,
 * shipping, purchaser, location, unit, tax and the entry's item class, item or charge. It filters
 * that query by the chosen document type, adds the ORDERENTRY schema columns, and sets a sort and
 * a default one-month order date filter. ReportTitle and TemplateName return the fields that the
 * constructor may have changed.
 */
using System;
using MELDADEX.APP.Core.Shared.Contracts;
using RMS = MELDADEX.RMSPOP.DB;

namespace MELDADEX.POP.RP
{
    public class roOrderPurchDetail : roBase
    {
        /// <summary>
        /// This field is public and writable. ReportTitle and the rrTable built in GetTableView
        /// both read it, so a change shows up in the next table view that is built.
        /// </summary>
        public string REPORT_TITLE = MELDADEX.APP.Resources.AppResource.RPT_PURCHASE_ORDERS_DETAIL;
        public string TEMPLATE_NAME = "OrderPurchDetail";
        /// <summary>
        /// Purchase orders unless the two-argument constructor is used; GetTableView turns this
        /// value into the DocType filter.
        /// </summary>
        PurchaseOrderType DocType = PurchaseOrderType.PURCHASE_ORDER;

        /// <summary>
        /// Keeps all three field defaults and, unlike the other constructor, does not call
        /// RefreshTableView itself.
        /// </summary>
        internal roOrderPurchDetail(ReportMgt rm) : base(rm)
        {
        }
        internal roOrderPurchDetail(ReportMgt rm, PurchaseOrderType DocType)
            : base(rm)
        {
            this.DocType = DocType;
            // Only the two transfer types change the title and template; PURCHASE_ORDER and any
            // other value keep the purchase order defaults.
            switch (DocType)
            {
                case PurchaseOrderType.TRANSFER_IN:
                    REPORT_TITLE = MELDADEX.APP.Resources.AppResource.LBL_TRANSFER_DETAILS;
                    TEMPLATE_NAME = "TransferIn_Details";
                    break;
                case PurchaseOrderType.TRANSFER_OUT:
                    REPORT_TITLE = MELDADEX.APP.Resources.AppResource.LBL_TRANSFER_OUT_DETAILS;
                    TEMPLATE_NAME = "TransferOut_Details";
                    break;
            }
            // Runs after DocType, REPORT_TITLE and TEMPLATE_NAME are all set, and GetTableView
            // reads all three when it builds the table and its filter.
            RefreshTableView();
        }

        public override string ReportTitle { get { return REPORT_TITLE; } }
        public override string TemplateName { get { return TEMPLATE_NAME; } }

        protected override RMS.rrTableView GetTableView()
        {
            RMS.rrTable tab;
            RMS.rrTableView tabView;
            // EntryType decides where EntryCode comes from: 1 is an item class, 2 an item and 3 a
            // charge. Any other value gives NULL. The ItemClass, Item and POA_Charge joins carry
            // the same EntryType test, so at most one of them matches a line. ItemType is 0 for
            // anything but an item. MQP is NULL for lines other than items and when the supplier
            // has no SUPPLIERLIST row for the item.
            RMS.rrQuery qry = new RMS.rrQuery(
                    "A.Number, A.LineType, A.LineNumber AS LineSort, A.EntryType, " +
                        "CASE WHEN (A.EntryType = 1) " +
                        "THEN ItemClass.ItemLookupCode " +
                        "WHEN (A.EntryType = 2) " +
                        "THEN Item.ItemLookupCode " +
                        "WHEN (A.EntryType = 3) " +
                        "THEN POA_Charge.Code " +
                        "ELSE NULL " +
                        "END " +
                        "AS EntryCode, A.ID, A.OrderID, A.StoreID, A.DocType, A.DocSource, A.DocOption, " +
                        "A.Status, A.DelStatus, A.InvStatus, A.AllocationID, A.SupplierID, Supplier.Code AS SupplierCode, " +
                        "Supplier.SupplierName, A.SupplierTaxID AS SupplierTaxExempt, A.DateCreated, A.OrderDate, " +
                        "A.RequiredDate, A.DatePlaced, A.LocationType, A.LocationID, " +
                        "CASE WHEN (A.LocationType = 1) " +
                        "THEN Customer.AccountNumber " +
                        "ELSE NULL " +
                        "END AS LocationCode, A.Reference, A.AddrTo, A.ShipTo, A.PurchaserID, POA_Purchaser.Code AS PurchaserCode, " +
                        "A.Requisitioner, A.ShipViaID, POA_ShipVia.Code AS ShipViaCode, A.FOBPoint, A.Freight, A.PayTermID, POA_PayTerm.Code AS PayTermCode, " +
                        "A.CurrencyID, Currency.Code AS CurrencyCode, A.ExchangeRate, A.InvDiscMode, A.InvDiscValue, A.ExternalDocNo, " +
                        "A.SupplierDocNo, A.EntryID, A.ItemTaxID, ItemTax.Code AS ItemTaxCode, " +
                        "CASE WHEN (A.EntryType = 2) " +
                        "THEN Item.ItemType " +
                        "ELSE 0 " +
                        "END AS ItemType, A.OrderNumber, A.Description, A.UOMID, POA_UOM.Code AS UOMCode, " +
                        "A.Quantity, A.QtyReceived, A.QtyToReceive, A.QtyInvoiced, A.QtyToInvoice, " +
                        "A.QtyPerUOM, A.UnitCost, A.LineDiscRate, A.Comment, A.SerialNumber, A.LotNumber," +
                        "SL.MasterPackQuantity As MQP " +
                        "FROM POD_OrderEntryVw A " +
                        "LEFT OUTER JOIN Supplier ON A.SupplierID = Supplier.ID " +
                        "LEFT OUTER JOIN SUPPLIERLIST SL ON " +
                        "A.SUPPLIERID=SL.SUPPLIERID AND A.ENTRYID= SL.ITEMID AND A.EntryType = 2 " +
                        "LEFT OUTER JOIN Currency ON A.CurrencyID = Currency.ID " +
                        "LEFT OUTER JOIN POA_PayTerm ON A.PayTermID = POA_PayTerm.ID " +
                        "LEFT OUTER JOIN POA_ShipVia ON A.ShipViaID = POA_ShipVia.ID " +
                        "LEFT OUTER JOIN POA_Purchaser ON A.PurchaserID = POA_Purchaser.ID " +
                        "LEFT OUTER JOIN Customer ON A.LocationID = Customer.ID AND A.LocationType = 1 " +
                        "LEFT OUTER JOIN POA_UOM ON A.UOMID = POA_UOM.ID " +
                        "LEFT OUTER JOIN ItemTax ON A.ItemTaxID = ItemTax.ID " +
                        "LEFT OUTER JOIN ItemClass ON A.EntryID = ItemClass.ID AND A.EntryType = 1 " +
                        "LEFT OUTER JOIN Item ON A.EntryID = Item.ID AND A.EntryType = 2 " +
                        "LEFT OUTER JOIN POA_Charge ON A.EntryID = POA_Charge.ID AND A.EntryType = 3");
            // Maps the document type to a DocType value in the view: purchase order 0, transfer in
            // 2, transfer out 3. Any other type sets no filter, so lines of every document type
            // are returned. Each branch builds the same table, keyed on ID.
            switch (DocType)
            {
                case PurchaseOrderType.TRANSFER_IN:
                    qry.Filters = "(A.DocType = 2)";
                    tab = new RMS.rrTable(TEMPLATE_NAME, REPORT_TITLE, "ID");
                    break;
                case PurchaseOrderType.TRANSFER_OUT:
                    qry.Filters = "(A.DocType = 3)";
                    tab = new RMS.rrTable(TEMPLATE_NAME, REPORT_TITLE, "ID");
                    break;
                case PurchaseOrderType.PURCHASE_ORDER:
                    qry.Filters = "(A.DocType = 0)";
                    tab = new RMS.rrTable(TEMPLATE_NAME, REPORT_TITLE, "ID");
                    break;
                default:
                    tab = new RMS.rrTable(TEMPLATE_NAME, REPORT_TITLE, "ID");
                    break;
            }
            // Columns come from the shared schema under ORDERENTRY rather than being listed here;
            // the tab["OrderDate"] lookup below finds one of them.
            Manager.BRule.TableSchema.AddColumns(tab, "ORDERENTRY");
            tabView = new RMS.rrTableView(tab);
            tabView.Query = qry;
            // Read as select-list positions, these are Number, LineType, LineSort, EntryType and
            // EntryCode, so lines group by order and keep their line order.
            tabView.SortColumn = "1, 2, 3, 4, 5";
            tabView.FilterColumn = "OrderDate";
            // The report starts with order dates from one month before today up to today.
            // AddMonths keeps the day of the month where it can, and otherwise uses the last day
            // of the shorter month.
            tabView.UserFilters.Add(new RMS.rrFilterCondition(tab["OrderDate"], RMS.rrFilterComparisionOperator.Between, DateTime.Today.AddMonths(-1), DateTime.Today));
            return tabView;
        }
    }
}

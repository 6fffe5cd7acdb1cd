/*
 * Builds the receipt enquiry list of purchase order lines for items. Unlike the other reports,
 * GetTableView defines its six columns itself instead of loading them from the schema. It filters
 * by document type, status, entry type and line type, sorts by supplier and then order number, and
 * sets no default date filter.
 */
using System;
using System.Linq;
using RMS = MELDADEX.RMSPOP.DB;

namespace MELDADEX.POP.RP
{
    public class roReceiptEnquiry : roBase
    {
        const string REPORT_TITLE = "Receipt Enquiry";
        const string TEMPLATE_NAME = "OrderReceiptEnquiry";

        internal roReceiptEnquiry(ReportMgt rm) : base(rm)
        {
        }

        public override string ReportTitle
        {
            get
            {
                return MELDADEX.APP.Resources.AppResource.LBL_RECEIPT_ENQ;
            }
        }

        public override string TemplateName
        {
            get
            {
                return TEMPLATE_NAME;
            }
        }

        protected override RMS.rrTableView GetTableView()
        {
            RMS.rrTable tab;
            RMS.rrTableView tabView;
            // The Item join has no EntryType test, but the filter below keeps only EntryType 2, so
            // every row's EntryID is read as an item.
            RMS.rrQuery qry = new RMS.rrQuery(
                "A.ID, A.OrderID, A.Number, A.SupplierID, " +
        "Supplier.Code AS SupplierCode, Supplier.SupplierName, A.OrderDate, " +
        "A.RequiredDate, A.SupplierDocNo, A.EntryID AS ItemID, Item.ItemLookupCode, Item.ItemType, " +
        "A.OrderNumber, A.Description, A.UOMID, POA_UOM.Code AS UOMCode, A.Quantity, " +
                "A.QtyReceived, A.QtyInvoiced, A.QtyPerUOM, A.UnitCost, A.LineDiscRate " +
        "FROM POD_OrderEntryVw A " +
        "LEFT OUTER JOIN Supplier ON A.SupplierID = Supplier.ID " +
        "LEFT OUTER JOIN Item ON A.EntryID = Item.ID " +
        "LEFT OUTER JOIN POA_UOM ON A.UOMID = POA_UOM.ID ");
            // All four conditions must hold: document type 0, status 1, entry type 2 and line type
            // 0.
            qry.Filters = "(A.DocType = 0) AND (A.Status = 1) AND (A.EntryType = 2) AND (A.LineType = 0) ";
            tab = new RMS.rrTable(TEMPLATE_NAME, REPORT_TITLE, "ID");
            // SupplierCode and ItemLookupCode carry extra arguments naming Supplier.Code and
            // Item.ItemLookupCode as their source; the other four columns give only a name, a
            // caption and a type.
            tab.AddColumn(new RMS.rrTableColumn("SupplierCode", "Supplier", RMS.rrTableColumnType.String, "Supplier", "Code", 1, "Supplier", null));
            tab.AddColumn(new RMS.rrTableColumn("Number", "Order Number", RMS.rrTableColumnType.String));
            tab.AddColumn(new RMS.rrTableColumn("RequiredDate", "Required Date", RMS.rrTableColumnType.DateTime));
            tab.AddColumn(new RMS.rrTableColumn("OrderDate", "Order Date", RMS.rrTableColumnType.DateTime));
            tab.AddColumn(new RMS.rrTableColumn("ItemLookupCode", "Item Lookup Code", RMS.rrTableColumnType.String, "Item", "ItemLookupCode", 1, "Item", null));
            tab.AddColumn(new RMS.rrTableColumn("OrderNumber", "Item Order No.", RMS.rrTableColumnType.Number));
            tabView = new RMS.rrTableView(tab);
            tabView.Query = qry;
            tabView.SortColumn = "Supplier.Code, A.Number"; // order by supplier, order number
            // No default user filter is added here, unlike the date-filtered reports, so every
            // line that passes the query filter is listed.
            tabView.FilterColumn = "SupplierCode";
            return tabView;
        }
    }
}

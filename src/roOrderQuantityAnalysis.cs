/*
 * Builds the quantity and cost analysis report, pairing each purchase order line with every
 * invoice line raised against it. GetTableView joins order, order entry and invoice entry, and
 * adds the invoice number, supplier and entry code. It computes the price difference, filters by
 * the document type chosen at construction, and applies a default one-month order date filter.
 */
using System;
using MELDADEX.APP.Core.Shared.Contracts;
using RMS = MELDADEX.RMSPOP.DB;

namespace MELDADEX.POP.RP
{
    public class roOrderQuantityAnalysis : roBase
    {
        public string REPORT_TITLE = MELDADEX.APP.Resources.AppResource.RPT_PURCHASE_ORDERS_QTY_ANALYSIS;
        public string TEMPLATE_NAME = "QuantityAnalysis";
        /// <summary>
        /// Set only by the two-argument constructor; GetTableView casts it to int for the DocType
        /// filter.
        /// </summary>
        PurchaseOrderType DocType = PurchaseOrderType.PURCHASE_ORDER;

        /// <summary>
        /// Keeps the purchase order type and, unlike the other constructor, does not call
        /// RefreshTableView.
        /// </summary>
        internal roOrderQuantityAnalysis(ReportMgt rm) : base(rm)
        {
        }
        internal roOrderQuantityAnalysis(ReportMgt rm, PurchaseOrderType DocType)
            : base(rm)
        {
            this.DocType = DocType;
            RefreshTableView();
        }

        /// <summary>
        /// Always returns the quantity analysis resource text, whatever DocType is; the rrTable is
        /// given the REPORT_TITLE field instead.
        /// </summary>
        public override string ReportTitle { get { return MELDADEX.APP.Resources.AppResource.RPT_PURCHASE_ORDERS_QTY_ANALYSIS; } }

        public override string TemplateName
        {
            get { return TEMPLATE_NAME; }
        }

        protected override RMS.rrTableView GetTableView()
        {
            RMS.rrTable tab;
            RMS.rrTableView tabView;
            // The two inner joins keep only order lines that have at least one invoice entry, and
            // they give one row per invoice entry, so a line invoiced twice appears twice.
            // CostDifference is invoice cost minus order cost: 12.50 invoiced against 12.00
            // ordered gives 0.50, and a NULL cost on either side gives NULL.
            RMS.rrQuery qry = new RMS.rrQuery("A.Number," +
                    " POD_invoice.Number As InvoiceNumber," +
                    " A.SupplierID, Supplier.Code AS SupplierCode, " +
                    " Supplier.SupplierName, A.OrderDate, A.RequiredDate," +
                    " A.DatePlaced,POD_invoice.DateCreated  ," +
                    "A.Status, A.DelStatus,  A.InvStatus,  POD_OrderEntry.EntryType," +

                    " CASE WHEN (POD_OrderEntry.EntryType = 1) " +
                    "THEN ItemClass.ItemLookupCode WHEN (POD_OrderEntry.EntryType = 2) " +
                    "THEN Item.ItemLookupCode WHEN (POD_OrderEntry.EntryType = 3) " +
                    "THEN POA_Charge.Code " +
                    "ELSE NULL " +
                    "END AS EntryCode, POD_OrderEntry.Description, POD_OrderEntry.Quantity  as " +
                    " QuantityOrdered,Pod_invoiceentry.Quantity as QuantityInv,POD_OrderEntry.UnitCost as OrderPrice" +
                    " ,Pod_invoiceentry.UnitCost as InvoicePrice," +
                    " (Pod_invoiceentry.UnitCost-POD_OrderEntry.UnitCost) as" +
                    " CostDifference" +
                    " FROM POD_Order AS A INNER JOIN POD_OrderEntry " +
                    " ON POD_OrderEntry.OrderID = A.ID " +
                    " INNER JOIN Pod_invoiceentry " +
                    " ON Pod_invoiceentry.OrderEntryID = POD_OrderEntry.ID " +
                    " LEFT OUTER JOIN POD_invoice " +
                    " ON POD_invoice.ID = Pod_invoiceentry.invoiceID " +
                    "LEFT OUTER JOIN Supplier ON A.SupplierID = Supplier.ID" +
                    " LEFT OUTER JOIN ItemClass ON POD_OrderEntry.EntryID = ItemClass.ID AND POD_OrderEntry.EntryType = 1 " +
                    "LEFT OUTER JOIN Item ON POD_OrderEntry.EntryID = Item.ID AND POD_OrderEntry.EntryType = 2 " +
                    "LEFT OUTER JOIN POA_Charge ON POD_OrderEntry.EntryID = POA_Charge.ID AND POD_OrderEntry.EntryType = 3 ");
            // Only documents of the type given to the constructor are shown (purchase orders by default).
            qry.Filters = "(A.DocType = " + (int)this.DocType + ")"; tab = new RMS.rrTable(TEMPLATE_NAME, REPORT_TITLE, "ID");

            // Columns come from the schema under CostAnalysis, and no SortColumn is set here,
            // unlike the detail reports.
            Manager.BRule.TableSchema.AddColumns(tab, "CostAnalysis");
            tabView = new RMS.rrTableView(tab);
            tabView.Query = qry;
            tabView.FilterColumn = "OrderDate";
            tabView.UserFilters.Add(new RMS.rrFilterCondition(tab["OrderDate"], RMS.rrFilterComparisionOperator.Between, DateTime.Today.AddMonths(-1), DateTime.Today));
            return tabView;
        }
    }
}

/*
 * Builds the delivery delay report, with one row per receipt line for each purchase order line and
 * a day count between the required date and the receipt's posting date. The constructor may switch
 * the title and template for transfers. GetTableView filters by the chosen document type and by
 * order date over the last month.
 */
using System;
using MELDADEX.APP.Core.Shared.Contracts;
using RMS = MELDADEX.RMSPOP.DB;

namespace MELDADEX.POP.RP
{
    public class roOrderTimeDelay : roBase
    {
        public string REPORT_TITLE = MELDADEX.APP.Resources.AppResource.RPT_PURCHASE_ORDERS_TIME_DELAY;
        public string TEMPLATE_NAME = "TimeDelay";
        PurchaseOrderType DocType = PurchaseOrderType.PURCHASE_ORDER;

        /// <summary>
        /// Keeps the purchase order type and the default title and template, and does not call
        /// RefreshTableView.
        /// </summary>
        internal roOrderTimeDelay(ReportMgt rm) : base(rm)
        {
        }
        /// <summary>
        /// Transfer types get fixed English titles and the TransferIn_Details or
        /// TransferOut_Details templates, while any other type keeps the time-delay defaults.
        /// RefreshTableView is called only after all three fields are set.
        /// </summary>
        internal roOrderTimeDelay(ReportMgt rm, PurchaseOrderType DocType)
            : base(rm)
        {
            this.DocType = DocType;
            switch (DocType)
            {
                case PurchaseOrderType.TRANSFER_IN:
                    REPORT_TITLE = "Transfer In Details";
                    TEMPLATE_NAME = "TransferIn_Details";
                    break;
                case PurchaseOrderType.TRANSFER_OUT:
                    REPORT_TITLE = "Transfer Out Details";
                    TEMPLATE_NAME = "TransferOut_Details";
                    break;
            }
            RefreshTableView();
        }

        public override string ReportTitle { get { return REPORT_TITLE; } }
        public override string TemplateName { get { return TEMPLATE_NAME; } }

        protected override RMS.rrTableView GetTableView()
        {
            RMS.rrTable tab;
            RMS.rrTableView tabView;
            // Delay is SQL Server DATEDIFF in days from RequiredDate to DatePosted: required on
            // the 10th and posted on the 13th gives 3, an early receipt gives a negative count,
            // and a missing receipt or required date gives NULL. The inner join leaves out order
            // lines with no receipt entry, and Expr1 is the quantity on that receipt line.
            RMS.rrQuery qry = new RMS.rrQuery(
                        " A.Number, A.SupplierID, Supplier.Code AS SupplierCode,  Supplier.SupplierName, A.OrderDate, A.RequiredDate,  A.DatePlaced, A.Status,  A.DelStatus, A.InvStatus, POD_OrderEntry.EntryType,  CASE WHEN (POD_OrderEntry.EntryType = 1)  THEN ItemClass.ItemLookupCode WHEN (POD_OrderEntry.EntryType = 2)  THEN Item.ItemLookupCode WHEN (POD_OrderEntry.EntryType = 3) THEN POA_Charge.Code ELSE NULL END AS EntryCode, POD_OrderEntry.Description,  POD_OrderEntry.Quantity, " +
                        "POD_ReceiptEntry.Quantity As Expr1, POD_Receipt.DatePosted, DATEDIFF(d,A.RequiredDate,POD_Receipt.DatePosted) AS Delay" +

                        " FROM POD_Order AS A INNER JOIN POD_OrderEntry  ON POD_OrderEntry.OrderID = A.ID " +

                        "inner join POD_ReceiptEntry ON POD_ReceiptEntry.OrderEntryID = POD_OrderEntry.ID" +
                        " LEFT OUTER JOIN POD_Receipt ON POD_Receipt.ID = POD_ReceiptEntry.ReceiptID" +
                          " LEFT OUTER JOIN Supplier ON A.SupplierID = Supplier.ID" +
                        " LEFT OUTER JOIN ItemClass ON POD_OrderEntry.EntryID = ItemClass.ID AND POD_OrderEntry.EntryType = 1 " +
                        "LEFT OUTER JOIN Item ON POD_OrderEntry.EntryID = Item.ID AND POD_OrderEntry.EntryType = 2 " +
                        "LEFT OUTER JOIN POA_Charge ON POD_OrderEntry.EntryID = POA_Charge.ID AND POD_OrderEntry.EntryType = 3");

            // Only rows of the type given to the constructor are returned (purchase orders by default).
            qry.Filters = "(A.DocType = " + (int)this.DocType + ")";
            tab = new RMS.rrTable(TEMPLATE_NAME, REPORT_TITLE, "ID");

            // Columns come from the schema under TIMEDELAY; no SortColumn is set here.
            Manager.BRule.TableSchema.AddColumns(tab, "TIMEDELAY");
            tabView = new RMS.rrTableView(tab);
            tabView.Query = qry;
            tabView.FilterColumn = "OrderDate";
            tabView.UserFilters.Add(new RMS.rrFilterCondition(tab["OrderDate"], RMS.rrFilterComparisionOperator.Between, DateTime.Today.AddMonths(-1), DateTime.Today));
            return tabView;
        }

    }
}

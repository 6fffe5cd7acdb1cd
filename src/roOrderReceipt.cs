/*
 * Builds the purchase receipt header report. GetTableView selects receipts together with their
 * order's placed date, supplier, user, shipping method, purchaser and customer location. It keeps
 * document type 0 and adds the RECEIPT schema columns. It sorts by receipt number and, by default,
 * filters by posting date over the last month.
 */
using System;
using RMS = MELDADEX.RMSPOP.DB;

namespace MELDADEX.POP.RP
{
    public class roOrderReceipt : roBase
    {
        /// <summary>
        /// Passed to the rrTable as its title; the ReportTitle property returns resource text
        /// instead.
        /// </summary>
        const string REPORT_TITLE = "Purchase Receipts";
        const string TEMPLATE_NAME = "OrderReceipt";

        internal roOrderReceipt(ReportMgt rm) : base(rm)
        {
        }

        public override string ReportTitle
        {
            get { return MELDADEX.APP.Resources.AppResource.RPT_PURCHASE_RECEIPT; }
        }

        public override string TemplateName
        {
            get { return TEMPLATE_NAME; }
        }

        protected override RMS.rrTableView GetTableView()
        {
            RMS.rrTable tab;
            RMS.rrTableView tabView;
            // Every join is a left outer join, so a receipt with no order, supplier or user still
            // appears, with NULL in those columns. LocationCode is the customer's account number
            // only when LocationType is 1, and the Customer join carries the same test.
            RMS.rrQuery qry = new RMS.rrQuery(
                "A.ID, A.StoreID, A.DocType, A.DocOption, A.Number, A.Status, A.OrderID, A.SupplierID, Supplier.Code AS SupplierCode, "+
                "Supplier.SupplierName, A.DatePosted, A.OrderDate, A.RequiredDate, POD_Order.DatePlaced, A.LocationType, A.LocationID, "+
                "CASE WHEN (A.LocationType = 1) THEN Customer.AccountNumber ELSE NULL END AS LocationCode, A.Reference, A.AddrTo, A.ShipTo, A.PurchaserID, POA_Purchaser.Code AS PurchaserCode, POA_Purchaser.Name AS PurchaserName, A.Requisitioner, " +
                "A.ShipViaID, POA_ShipVia.Code AS ShipViaCode, POA_ShipVia.Name AS ShipViaName, A.FOBPoint, A.Freight, A.ExternalDocNo, A.SupplierDocNo, A.SupplierDelNo, A.SupplierDelDate, A.PostingComment, A.CurrencyID, A.ExchangeRate, " +
                "A.TotalAmount, A.UserID, Cashier.Number AS UserNumber, Cashier.Name AS UserName " +
                "FROM POD_Receipt A LEFT OUTER JOIN POD_Order ON A.OrderID = POD_Order.ID LEFT OUTER JOIN Supplier ON A.SupplierID = Supplier.ID LEFT OUTER JOIN " +
                "Cashier ON A.UserID = Cashier.ID LEFT OUTER JOIN " +
                "POA_ShipVia ON A.ShipViaID = POA_ShipVia.ID LEFT OUTER JOIN " +
                "POA_Purchaser ON A.PurchaserID = POA_Purchaser.ID LEFT OUTER JOIN Customer ON A.LocationID = Customer.ID AND A.LocationType = 1");
            qry.Filters = "(A.DocType = 0)";
            tab = new RMS.rrTable(TEMPLATE_NAME, REPORT_TITLE, "ID");
            Manager.BRule.TableSchema.AddColumns(tab, "RECEIPT");
            tabView = new RMS.rrTableView(tab);
            tabView.Query = qry;
            // Given as a column qualified with the query's alias A rather than as a select-list
            // position.
            tabView.SortColumn = "A.Number";
            tabView.FilterColumn = "DatePosted";
            // The default range is posting dates from one month before today through today, on the
            // same column that FilterColumn names.
            tabView.UserFilters.Add(new RMS.rrFilterCondition(tab["DatePosted"], RMS.rrFilterComparisionOperator.Between, DateTime.Today.AddMonths(-1), DateTime.Today));
            return tabView;
        }
    }
}

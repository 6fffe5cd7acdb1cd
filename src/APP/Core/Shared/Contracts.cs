/*
 * Declares the shared kinds and right names that the business objects key on: ReportOrderType
 * names the order documents whose template path can be set, PurchaseOrderType gives the DocType
 * column values with several names per value, TaxSystemEnum the store's tax system, and
 * ManagerRights the strings that ContextAccessManager looks up.
 */
namespace MELDADEX.APP.Core.Shared
{
    /// <summary>
    /// The order document kinds whose template path the store's settings may set.
    /// </summary>
    public enum ReportOrderType
    {
        /// <summary>
        /// BusinessRule.strOrderType carries a member name as text, so renaming a member changes
        /// the name that strOrderType must hold.
        /// </summary>
        ORDER_PURCHASE,
        ORDER_TRANSFERIN,
        ORDER_TRANSFEROUT,
        ORDER_INVOICE
    }
}

namespace MELDADEX.APP.Core.Shared.Contracts
{
    /// <summary>
    /// Document types of POD_Order; the values are the DocType column's.
    /// </summary>
    public enum PurchaseOrderType
    {
        /// <summary>
        /// Names that share a value are aliases: ToString on such a value may return any of its
        /// names, and parsing any alias gives the same value, e.g. TRANSFER_IN, TransferOrderIn and
        /// _Adjustment all give 2.
        /// </summary>
        _Order = 0,
        PURCHASE_ORDER = _Order,
        _Adjustment = 2,
        TransferOrderIn = _Adjustment,
        TRANSFER_IN = _Adjustment,
        _Refund = 3,
        TransferOrderOut = _Refund,
        TRANSFER_OUT = _Refund
    }

    /// <summary>
    /// Tax system of the store: BI (tax included in prices) or VAT.
    /// </summary>
    public enum TaxSystemEnum
    {
        /// <summary>
        /// BI has the value 0, so a recStore whose TaxSystem is never set reads as BI.
        /// </summary>
        BI,
        VAT
    }

    /// <summary>
    /// Names of the rights a user may hold.
    /// </summary>
    public static class ManagerRights
    {
        /// <summary>
        /// These are const fields, so their values are copied into the code that uses them; a
        /// changed value takes effect there only after that code is rebuilt.
        /// </summary>
        public static class Reports
        {
            public static class InventoryAndPurchase
            {
                public static class Orders
                {
                    /// <summary>
                    /// Each value equals its member name, and ContextAccessManager matches these
                    /// names ignoring case.
                    /// </summary>
                    public const string RPT_INVPURCH_ORD_ITEMCARD_TAB_PURCHASE = "RPT_INVPURCH_ORD_ITEMCARD_TAB_PURCHASE";
                    public const string RPT_INVPURCH_ORD_PURCHASE_DETAIL = "RPT_INVPURCH_ORD_PURCHASE_DETAIL";
                    public const string RPT_INVPURCH_ORD_OVERDUE = "RPT_INVPURCH_ORD_OVERDUE";
                    public const string RPT_INVPURCH_ORD_RECEIPT_ENQ = "RPT_INVPURCH_ORD_RECEIPT_ENQ";
                    public const string RPT_INVPURCH_ORD_RECEIPT = "RPT_INVPURCH_ORD_RECEIPT";
                    public const string RPT_INVPURCH_ORD_RECEIPT_DETAIL = "RPT_INVPURCH_ORD_RECEIPT_DETAIL";
                    public const string RPT_INVPURCH_ORD_TIME_ANALYSIS = "RPT_INVPURCH_ORD_TIME_ANALYSIS";
                    public const string RPT_INVPURCH_ORD_COST_ANALYSIS = "RPT_INVPURCH_ORD_COST_ANALYSIS";
                    public const string RPT_INVPURCH_ORD_QTY_ANALYSIS = "RPT_INVPURCH_ORD_QTY_ANALYSIS";
                }

                public static class TransferIn
                {
                    public const string TRANSFER_IN = "TRANSFER_IN";
                    public const string TRANSFER_DETAILS = "TRANSFER_DETAILS";
                }

                public static class TransferOut
                {
                    public const string LBL_TRANSFER_OUT = "LBL_TRANSFER_OUT";
                    public const string LBL_TRANSFER_OUT_DETAILS = "LBL_TRANSFER_OUT_DETAILS";
                }

                public static class Item
                {
                    public const string LBL_INV_PURCHASE_ORDERS = "LBL_INV_PURCHASE_ORDERS";
                }

                public static class Configuration
                {
                    public const string MERCH_ITEM = "MERCH_ITEM";
                    public const string INVOICES_TAB_CAPTION3 = "INVOICES_TAB_CAPTION3";
                    public const string MERCH_SUPPLIERS = "MERCH_SUPPLIERS";
                    public const string COL_PAYTERMSID = "COL_PAYTERMSID";
                    public const string LBL_SHIP_METHOD = "LBL_SHIP_METHOD";
                    public const string MERCH_PURCHASERS = "MERCH_PURCHASERS";
                }
            }
        }
    }
}

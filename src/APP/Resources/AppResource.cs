/*
 * Exposes each text of the embedded AppResource resources as a static string property named after
 * its key. The private ResourceManager property builds one shared manager on first read, and every
 * text property looks up its key through it, so no resources load until a text is first asked for.
 * Each lookup uses the current UI culture and falls back to the neutral resources.
 */
using System.Resources;

namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// Reads the application's English text from AppResource.resx.
    /// </summary>
    public static class AppResource
    {
        #region Fields

        /// <summary>
        /// Null until the ResourceManager getter first runs; after that it holds the single manager
        /// that all text properties share.
        /// </summary>
        private static ResourceManager resourceManager;

        #endregion

        #region Properties

        /// <summary>
        /// The manager of the embedded MELDADEX.APP.Resources.AppResource resources.
        /// </summary>
        private static ResourceManager ResourceManager
        {
            get
            {
                // Creating the manager once keeps its loaded resource sets cached between reads; a
                // new manager per read would load the resources again each time.
                if (resourceManager == null)
                {
                    // The base name must equal the manifest name of the embedded resx, namespace
                    // plus file name; if it does not, a lookup throws
                    // MissingManifestResourceException rather than returning null.
                    resourceManager = new ResourceManager("MELDADEX.APP.Resources.AppResource", typeof(AppResource).Assembly);
                }
                return resourceManager;
            }
        }

        /// <summary>
        /// The key equals the right name
        /// ManagerRights.Reports.InventoryAndPurchase.Configuration.COL_PAYTERMSID, so one string
        /// serves as both the right and its caption key; renaming either one leaves the other
        /// unchanged.
        /// </summary>
        public static string COL_PAYTERMSID
        {
            get { return ResourceManager.GetString("COL_PAYTERMSID"); }
        }

        /// <summary>
        /// GetString returns null for a key that is missing from the resources, so a misspelt key
        /// shows up as a null text, not as an exception.
        /// </summary>
        public static string ERR_MSG_NO_DATA
        {
            get { return ResourceManager.GetString("ERR_MSG_NO_DATA"); }
        }

        /// <summary>
        /// The string is not kept: every read looks it up again, so a change of CurrentUICulture
        /// between two reads gives each read that culture's text.
        /// </summary>
        public static string INVOICES_TAB_CAPTION3
        {
            get { return ResourceManager.GetString("INVOICES_TAB_CAPTION3"); }
        }

        public static string INV_INVOICE
        {
            get { return ResourceManager.GetString("INV_INVOICE"); }
        }

        public static string INV_PHYSICALINVENTORY
        {
            get { return ResourceManager.GetString("INV_PHYSICALINVENTORY"); }
        }

        /// <summary>
        /// Keys are matched case-sensitively, so INV_PURCHASE_ORDERS, LBL_INV_PURCHASE_ORDERS and
        /// RPT_INV_PURCHASE_ORDERS are three separate entries of the resx.
        /// </summary>
        public static string INV_PURCHASE_ORDERS
        {
            get { return ResourceManager.GetString("INV_PURCHASE_ORDERS"); }
        }

        public static string ITEMCARD_TAB_PURCHASE
        {
            get { return ResourceManager.GetString("ITEMCARD_TAB_PURCHASE"); }
        }

        public static string LBL_COST_ANALYSIS
        {
            get { return ResourceManager.GetString("LBL_COST_ANALYSIS"); }
        }

        public static string LBL_EDITANDCHECKQUERY
        {
            get { return ResourceManager.GetString("LBL_EDITANDCHECKQUERY"); }
        }

        public static string LBL_INV_PURCHASE_ORDERS
        {
            get { return ResourceManager.GetString("LBL_INV_PURCHASE_ORDERS"); }
        }

        public static string LBL_OPEN_BLIND_CLOSEDBATCHES
        {
            get { return ResourceManager.GetString("LBL_OPEN_BLIND_CLOSEDBATCHES"); }
        }

        public static string LBL_ORDERS
        {
            get { return ResourceManager.GetString("LBL_ORDERS"); }
        }

        public static string LBL_OVERDUE
        {
            get { return ResourceManager.GetString("LBL_OVERDUE"); }
        }

        public static string LBL_PURCHASE_DETAIL
        {
            get { return ResourceManager.GetString("LBL_PURCHASE_DETAIL"); }
        }

        public static string LBL_QTY_ANALYSIS
        {
            get { return ResourceManager.GetString("LBL_QTY_ANALYSIS"); }
        }

        public static string LBL_RECEIPT
        {
            get { return ResourceManager.GetString("LBL_RECEIPT"); }
        }

        public static string LBL_RECEIPT_DETAIL
        {
            get { return ResourceManager.GetString("LBL_RECEIPT_DETAIL"); }
        }

        public static string LBL_RECEIPT_ENQ
        {
            get { return ResourceManager.GetString("LBL_RECEIPT_ENQ"); }
        }

        public static string LBL_SHIP_METHOD
        {
            get { return ResourceManager.GetString("LBL_SHIP_METHOD"); }
        }

        public static string LBL_TIME_ANALYSIS
        {
            get { return ResourceManager.GetString("LBL_TIME_ANALYSIS"); }
        }

        public static string LBL_TRANSFER_DETAILS
        {
            get { return ResourceManager.GetString("LBL_TRANSFER_DETAILS"); }
        }

        /// <summary>
        /// The matching right is named TRANSFER_IN, not LBL_TRANSFER_IN, whereas for transfers out
        /// the right and this text share the name LBL_TRANSFER_OUT.
        /// </summary>
        public static string LBL_TRANSFER_IN
        {
            get { return ResourceManager.GetString("LBL_TRANSFER_IN"); }
        }

        public static string LBL_TRANSFER_OUT
        {
            get { return ResourceManager.GetString("LBL_TRANSFER_OUT"); }
        }

        /// <summary>
        /// Its right is also named LBL_TRANSFER_OUT_DETAILS, while the transfer-in details right is
        /// TRANSFER_DETAILS rather than LBL_TRANSFER_DETAILS.
        /// </summary>
        public static string LBL_TRANSFER_OUT_DETAILS
        {
            get { return ResourceManager.GetString("LBL_TRANSFER_OUT_DETAILS"); }
        }

        /// <summary>
        /// MERCH_ITEM, MERCH_PURCHASERS and MERCH_SUPPLIERS each share their key with a right of
        /// ManagerRights.Reports.InventoryAndPurchase.Configuration.
        /// </summary>
        public static string MERCH_ITEM
        {
            get { return ResourceManager.GetString("MERCH_ITEM"); }
        }

        public static string MERCH_PURCHASERS
        {
            get { return ResourceManager.GetString("MERCH_PURCHASERS"); }
        }

        public static string MERCH_SUPPLIERS
        {
            get { return ResourceManager.GetString("MERCH_SUPPLIERS"); }
        }

        public static string MSG_PREVIEW_REPORT
        {
            get { return ResourceManager.GetString("MSG_PREVIEW_REPORT"); }
        }

        /// <summary>
        /// Only the quoted key reaches GetString; the property name is never used in the lookup, so
        /// renaming the property alone keeps the same text.
        /// </summary>
        public static string REPORT_CAPTION
        {
            get { return ResourceManager.GetString("REPORT_CAPTION"); }
        }

        /// <summary>
        /// No ManagerRights constant carries the three buyback keys, so these texts have no right
        /// of the same name.
        /// </summary>
        public static string RPT_BUYBACK_SALE
        {
            get { return ResourceManager.GetString("RPT_BUYBACK_SALE"); }
        }

        public static string RPT_BUYBACK_SERIAL_NO
        {
            get { return ResourceManager.GetString("RPT_BUYBACK_SERIAL_NO"); }
        }

        public static string RPT_BUYBACK_STOCK
        {
            get { return ResourceManager.GetString("RPT_BUYBACK_STOCK"); }
        }

        public static string RPT_CHARGE_CONFIG
        {
            get { return ResourceManager.GetString("RPT_CHARGE_CONFIG"); }
        }

        public static string RPT_INV_PURCHASE_ORDERS
        {
            get { return ResourceManager.GetString("RPT_INV_PURCHASE_ORDERS"); }
        }

        public static string RPT_ITEM_CONFIG
        {
            get { return ResourceManager.GetString("RPT_ITEM_CONFIG"); }
        }

        public static string RPT_OVERDUE_PURCHASE_ORDERS
        {
            get { return ResourceManager.GetString("RPT_OVERDUE_PURCHASE_ORDERS"); }
        }

        public static string RPT_PAYMENT_TERM_CONFIG
        {
            get { return ResourceManager.GetString("RPT_PAYMENT_TERM_CONFIG"); }
        }

        public static string RPT_PURCHASE_CONFIG
        {
            get { return ResourceManager.GetString("RPT_PURCHASE_CONFIG"); }
        }

        public static string RPT_PURCHASE_ORDERS_DETAIL
        {
            get { return ResourceManager.GetString("RPT_PURCHASE_ORDERS_DETAIL"); }
        }

        public static string RPT_PURCHASE_ORDERS_QTY_ANALYSIS
        {
            get { return ResourceManager.GetString("RPT_PURCHASE_ORDERS_QTY_ANALYSIS"); }
        }

        public static string RPT_PURCHASE_ORDERS_TIME_DELAY
        {
            get { return ResourceManager.GetString("RPT_PURCHASE_ORDERS_TIME_DELAY"); }
        }

        public static string RPT_PURCHASE_ORDER_COST
        {
            get { return ResourceManager.GetString("RPT_PURCHASE_ORDER_COST"); }
        }

        public static string RPT_PURCHASE_RECEIPT
        {
            get { return ResourceManager.GetString("RPT_PURCHASE_RECEIPT"); }
        }

        public static string RPT_PURCHASE_RECEIPT_DETAIL
        {
            get { return ResourceManager.GetString("RPT_PURCHASE_RECEIPT_DETAIL"); }
        }

        public static string RPT_SHIPMENT_METHOD_CONFIG
        {
            get { return ResourceManager.GetString("RPT_SHIPMENT_METHOD_CONFIG"); }
        }

        public static string RPT_SUPP_CONFIG
        {
            get { return ResourceManager.GetString("RPT_SUPP_CONFIG"); }
        }

        public static string STORE_OPR_MANAGER
        {
            get { return ResourceManager.GetString("STORE_OPR_MANAGER"); }
        }

        /// <summary>
        /// The properties are listed in key order for reading only; their order has no effect on
        /// any lookup.
        /// </summary>
        public static string TOOL_CONFIGURATION
        {
            get { return ResourceManager.GetString("TOOL_CONFIGURATION"); }
        }

        #endregion
    }
}

/*
 * Defines string constants that name report tree entries, in pairs of a key and the text shown to
 * the user. Keys are written without spaces, such as "TransferIn", and display strings with
 * spaces, such as "Transfer In". Node constants name a top-level entry and Child constants name
 * the entries beneath it.
 */
namespace MELDADEX.POP.RP
{
    public class Repository
    {
        /// <summary>
        /// The Rep constants hold the display text itself, so a change to one changes what the user
        /// sees.
        /// </summary>
        public const string RepOrders = "Orders";
        public const string RepPurchase = "Purchase";
        public const string RepPurchaseDetail = "Purchase Detail";
        public const string RepOverdue = "Overdue";
        public const string RepReceiptEnquiry = "Receipt Enquiry";
        public const string RepReceipt = "Receipt";
        public const string RepReceiptDetail = "Receipt Detail";


        // RepTransferIn
        public const string cKeyStrTransferInNode = "TransferIn";	// Node
        public const string cStrTransferIn = "Transfer In";			// Node

        public const string cKeyStrTransferInChild = "TransferIn_In"; // Child 
        public const string cKeyStrTransferInDetailsChild = "TransferIn_Details";	// Child
        public const string cStrTransferInDetails = "Transfer In Details";		// Child

        // RepTransferOut
        public const string cKeyStrTransferOutNode = "TransferOut";	// Node
        public const string cStrTransferOut = "Transfer Out";		// Node

        public const string cKeyStrTransferOutChild = "TransferOut_Out"; // Child
        public const string cKeyStrTransferOutDetailsChild = "TransferOut_Details";	// Child		
        public const string cStrTransferOutDetails = "Transfer Out Details";		// Child

        /// <summary>
        /// These hold the same values as cKeyStrTransferOutDetailsChild and
        /// cKeyStrTransferInDetailsChild, so comparing against either name gives the same result.
        /// </summary>
        public const string cKeyStrTransferOutDetails = "TransferOut_Details";		// Child		
        public const string cKeyStrTransferInDetails = "TransferIn_Details";	// Child


        public const string RepItems = "Items";
        public const string RepInvPurchaseOrders = "InvPurchaseOrders";
        public const string RepConfiguration = "Configuration";
        public const string RepCharges = "Charges";
        public const string RepSuppliers = "Suppliers";
        public const string RepPayTerms = "PayTerms";
        public const string RepShipMethod = "ShipMethod";
        public const string RepPurchasers = "Purchasers";
    }
}

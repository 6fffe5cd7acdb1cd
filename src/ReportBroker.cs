/*
 * Turns a menu key into a report object and builds the report menu the current user is allowed to
 * use. List returns a flat array of MenuTreeItem entries. Group roots come first, and each report
 * names its root through a parent key. Create later takes a selected key and builds the matching
 * report object. Both methods work through the ReportMgt handed to the constructor. List reads the
 * access manager from it, and Create passes it on to every report it builds.
 */
#region File Info

#endregion

#region Imports

using System;
using System.Collections;

using MELDADEX.APP.Common;
using MELDADEX.APP.Core.Shared.Contracts;
using MELDADEX.APP.Resources;
using MELDADEX.RMSPOP.Common;

#endregion
namespace MELDADEX.POP.RP
{
  /// <summary>
  /// Each List report key has a matching case in Create. Create also accepts six keys that List
  /// never offers: ORDER_INVOICE, CONFIG_PHY_INV, BBG, BBS, BBSA and BatchInfo.
  /// </summary>
  public class ReportBroker
  {
    #region Fields

    /// <summary>
    /// Shared by both methods and set once by the constructor. It is passed unchanged into every
    /// report object that Create builds.
    /// </summary>
    private ReportMgt rm;

    #endregion

    #region Constructors

    /// <summary>
    /// Because the constructor is internal, only code in the same assembly can create a broker.
    /// </summary>
    internal ReportBroker(ReportMgt rm)
    {
      this.rm = rm;


    }

    #endregion

    #region Methods

    #region Helper Methods

    /// <summary>
    /// Has an empty body, so calling it has no effect and there is no required call order before
    /// List or Create.
    /// </summary>
    public void Load() { }

    /// <summary>
    /// Each call builds a new report object, even for a key that was requested before. Matching is
    /// exact and case-sensitive, so "order_po" or "ORDER_PO " finds no case.
    /// </summary>
    public roBase Create(string key)
    {
      switch (key)
      {
        #region Analytics
        #region Orders
        // The order cases call the single-argument constructor, while the transfer cases below
        // pass a PurchaseOrderType to the same classes.
        case "ORDER_PO": return new roOrderPurchase(this.rm); 
        case "ORDER_INVOICE": return new roInvoice(this.rm);
        case "ORDER_POD": return new roOrderPurchDetail(this.rm);
        case "ORDER_TIME": return new roOrderTimeDelay(rm);
        case "ORDER_COST": return new roOrderCostCalculation(rm);
        case "ORDER_QTY": return new roOrderQuantityAnalysis(this.rm);
        #endregion
        #region TransferIn
        // Transfers in and out reuse the purchase order classes. Only the PurchaseOrderType
        // argument decides which transfer direction the report covers.
        case "TransferIn_In": return new roOrderPurchase(this.rm, PurchaseOrderType.TransferOrderIn);
        case "TransferOut_Out": return new roOrderPurchase(this.rm, PurchaseOrderType.TransferOrderOut);
        case "TransferIn_Details": return new roOrderPurchDetail(this.rm, PurchaseOrderType.TransferOrderIn);
        case "TransferOut_Details": return new roOrderPurchDetail(this.rm, PurchaseOrderType.TransferOrderOut);
        #endregion
        #region Receipt
        case "ORDER_ENQ": return new roReceiptEnquiry(this.rm);
        case "ORDER_OD": return new roOrderOverdue(this.rm);
        case "ORDER_RC": return new roOrderReceipt(this.rm);
        case "ORDER_RCD": return new roOrderReceiptDetail(this.rm);
        #endregion
        #region Inventory
        case "ITEM_ORDER": return new roInvPurchOrder(this.rm);
        #endregion
        #region Configuration
        case "CONFIG_ITEM": return new roConfigItem(this.rm);
        case "CONFIG_CHARGE": return new roConfigCharge(this.rm);
        case "CONFIG_SUPPL": return new roConfigSupplier(this.rm);
        case "CONFIG_TERM": return new roConfigPayTerm(this.rm);
        case "CONFIG_SHIP": return new roConfigShipMethod(this.rm);
        case "CONFIG_PURCH": return new roConfigPurchaser(this.rm);

        // CONFIG_PHY_INV can be created but has no entry in List, so it is reached only when a
        // caller asks for this key directly.
        case "CONFIG_PHY_INV": return new roConfigPhysicalInventory(this.rm);
        #endregion


        #region BBG
        // The BBG, BBS and BBSA keys have no menu entries in List.
        case "BBG": return new roBBItem(this.rm);
        case "BBS": return new roBBStock(this.rm);
        case "BBSA": return new roBBSale(this.rm);
          #endregion
          #region Batch Information
        // BatchInfo is created here but is not listed by List.
        case "BatchInfo": return new roUpdateBatchInfo(this.rm);
          #endregion

        #endregion
      }

      // Unknown keys, null keys and root keys such as ORDER, CONFIG or "Transfer Out Details" all
      // end here, so callers must handle a null result.
      return null;
    }

    /// <summary>
    /// Entries come out in insertion order, with each root placed before its reports. Each report's
    /// final flag is Probe(right) &amp;&amp; !CheckHasViewOnlyAccess(right), using the same right
    /// for both calls. For example, Probe true with view-only true gives false, and Probe true with
    /// view-only false gives true.
    /// </summary>
    public MenuTreeItem[] List()
    {
      ArrayList result;
      // With no access manager the menu is an empty array, never null, so callers can iterate it
      // without checking.
      if (rm.BRule.AccessManager == null)
        return new MenuTreeItem[] { };
      // The null check above runs once, and every later line reads rm.BRule.AccessManager again.
      result = new ArrayList();
      #region Analytics
      #region Orders
      // Root entries are always visible, so a group header shows even when the user can see none
      // of its reports. Roots use position 0 and their reports use 1.
      result.Add(new MenuTreeItem("ORDER", AppResource.LBL_ORDERS, MenuTreeItemType.Root, null, 0, false, true));
      // A report's parent argument must equal its root's key exactly. Otherwise the entry points
      // at a root that does not exist in this array.
      result.Add(new MenuTreeItem("ORDER_PO", AppResource.ITEMCARD_TAB_PURCHASE, MenuTreeItemType.Report, "ORDER", 1, false, rm.BRule.AccessManager.Probe(ManagerRights.Reports.InventoryAndPurchase.Orders.RPT_INVPURCH_ORD_ITEMCARD_TAB_PURCHASE) && !rm.BRule.AccessManager.CheckHasViewOnlyAccess(ManagerRights.Reports.InventoryAndPurchase.Orders.RPT_INVPURCH_ORD_ITEMCARD_TAB_PURCHASE)));
      result.Add(new MenuTreeItem("ORDER_POD", AppResource.LBL_PURCHASE_DETAIL, MenuTreeItemType.Report, "ORDER", 1, false, rm.BRule.AccessManager.Probe(ManagerRights.Reports.InventoryAndPurchase.Orders.RPT_INVPURCH_ORD_PURCHASE_DETAIL) && !rm.BRule.AccessManager.CheckHasViewOnlyAccess(ManagerRights.Reports.InventoryAndPurchase.Orders.RPT_INVPURCH_ORD_PURCHASE_DETAIL)));
      result.Add(new MenuTreeItem("ORDER_OD", AppResource.LBL_OVERDUE, MenuTreeItemType.Report, "ORDER", 1, false, rm.BRule.AccessManager.Probe(ManagerRights.Reports.InventoryAndPurchase.Orders.RPT_INVPURCH_ORD_OVERDUE) && !rm.BRule.AccessManager.CheckHasViewOnlyAccess(ManagerRights.Reports.InventoryAndPurchase.Orders.RPT_INVPURCH_ORD_OVERDUE)));
      result.Add(new MenuTreeItem("ORDER_ENQ", AppResource.LBL_RECEIPT_ENQ, MenuTreeItemType.Report, "ORDER", 1, false, rm.BRule.AccessManager.Probe(ManagerRights.Reports.InventoryAndPurchase.Orders.RPT_INVPURCH_ORD_RECEIPT_ENQ) && !rm.BRule.AccessManager.CheckHasViewOnlyAccess(ManagerRights.Reports.InventoryAndPurchase.Orders.RPT_INVPURCH_ORD_RECEIPT_ENQ)));
      // Only ORDER_RC, CONFIG_SUPPL and CONFIG_PURCH pass true as the sixth argument. Every other
      // entry passes false.
      result.Add(new MenuTreeItem("ORDER_RC", AppResource.LBL_RECEIPT, MenuTreeItemType.Report, "ORDER", 1, true, rm.BRule.AccessManager.Probe(ManagerRights.Reports.InventoryAndPurchase.Orders.RPT_INVPURCH_ORD_RECEIPT) && !rm.BRule.AccessManager.CheckHasViewOnlyAccess(ManagerRights.Reports.InventoryAndPurchase.Orders.RPT_INVPURCH_ORD_RECEIPT)));
      result.Add(new MenuTreeItem("ORDER_RCD", AppResource.LBL_RECEIPT_DETAIL, MenuTreeItemType.Report, "ORDER", 1, false, rm.BRule.AccessManager.Probe(ManagerRights.Reports.InventoryAndPurchase.Orders.RPT_INVPURCH_ORD_RECEIPT_DETAIL) && !rm.BRule.AccessManager.CheckHasViewOnlyAccess(ManagerRights.Reports.InventoryAndPurchase.Orders.RPT_INVPURCH_ORD_RECEIPT_DETAIL)));
      result.Add(new MenuTreeItem("ORDER_TIME", AppResource.LBL_TIME_ANALYSIS, MenuTreeItemType.Report, "ORDER", 1, false, rm.BRule.AccessManager.Probe(ManagerRights.Reports.InventoryAndPurchase.Orders.RPT_INVPURCH_ORD_TIME_ANALYSIS) && !rm.BRule.AccessManager.CheckHasViewOnlyAccess(ManagerRights.Reports.InventoryAndPurchase.Orders.RPT_INVPURCH_ORD_TIME_ANALYSIS)));
      result.Add(new MenuTreeItem("ORDER_COST", AppResource.LBL_COST_ANALYSIS, MenuTreeItemType.Report, "ORDER", 1, false, rm.BRule.AccessManager.Probe(ManagerRights.Reports.InventoryAndPurchase.Orders.RPT_INVPURCH_ORD_COST_ANALYSIS) && !rm.BRule.AccessManager.CheckHasViewOnlyAccess(ManagerRights.Reports.InventoryAndPurchase.Orders.RPT_INVPURCH_ORD_COST_ANALYSIS)));
      result.Add(new MenuTreeItem("ORDER_QTY", AppResource.LBL_QTY_ANALYSIS, MenuTreeItemType.Report, "ORDER", 1, false, rm.BRule.AccessManager.Probe(ManagerRights.Reports.InventoryAndPurchase.Orders.RPT_INVPURCH_ORD_QTY_ANALYSIS) && !rm.BRule.AccessManager.CheckHasViewOnlyAccess(ManagerRights.Reports.InventoryAndPurchase.Orders.RPT_INVPURCH_ORD_QTY_ANALYSIS)));
      #endregion
      #region Transfer In
      // The root and its first report share the LBL_TRANSFER_IN label, so only the key tells the
      // two entries apart.
      result.Add(new MenuTreeItem("TransferIn", AppResource.LBL_TRANSFER_IN, MenuTreeItemType.Root, null, 0, false, true));
      result.Add(new MenuTreeItem("TransferIn_In", AppResource.LBL_TRANSFER_IN, MenuTreeItemType.Report, "TransferIn", 1, false, rm.BRule.AccessManager.Probe(ManagerRights.Reports.InventoryAndPurchase.TransferIn.TRANSFER_IN) && !rm.BRule.AccessManager.CheckHasViewOnlyAccess(ManagerRights.Reports.InventoryAndPurchase.TransferIn.TRANSFER_IN)));
      result.Add(new MenuTreeItem("TransferIn_Details", AppResource.LBL_TRANSFER_DETAILS, MenuTreeItemType.Report, "TransferIn", 1, false, rm.BRule.AccessManager.Probe(ManagerRights.Reports.InventoryAndPurchase.TransferIn.TRANSFER_DETAILS) && !rm.BRule.AccessManager.CheckHasViewOnlyAccess(ManagerRights.Reports.InventoryAndPurchase.TransferIn.TRANSFER_DETAILS)));
      #endregion
      #region Transfer Out
      // Unlike the other roots, this key contains spaces. Both TransferOut reports use this exact
      // string as their parent, so renaming it means changing all three lines together.
      result.Add(new MenuTreeItem("Transfer Out Details", AppResource.LBL_TRANSFER_OUT, MenuTreeItemType.Root, null, 0, false, true));
      result.Add(new MenuTreeItem("TransferOut_Out", AppResource.LBL_TRANSFER_OUT, MenuTreeItemType.Report, "Transfer Out Details", 1, false, rm.BRule.AccessManager.Probe(ManagerRights.Reports.InventoryAndPurchase.TransferOut.LBL_TRANSFER_OUT) && !rm.BRule.AccessManager.CheckHasViewOnlyAccess(ManagerRights.Reports.InventoryAndPurchase.TransferOut.LBL_TRANSFER_OUT)));
      result.Add(new MenuTreeItem("TransferOut_Details", AppResource.LBL_TRANSFER_OUT_DETAILS, MenuTreeItemType.Report, "Transfer Out Details", 1, false, rm.BRule.AccessManager.Probe(ManagerRights.Reports.InventoryAndPurchase.TransferOut.LBL_TRANSFER_OUT_DETAILS) && !rm.BRule.AccessManager.CheckHasViewOnlyAccess(ManagerRights.Reports.InventoryAndPurchase.TransferOut.LBL_TRANSFER_OUT_DETAILS)));
      #endregion
      #region Inventory
      // The ITEM root and the CONFIG_ITEM report both use the MERCH_ITEM label, under different
      // parents.
      result.Add(new MenuTreeItem("ITEM", AppResource.MERCH_ITEM, MenuTreeItemType.Root, null, 0, false, true));
      result.Add(new MenuTreeItem("ITEM_ORDER", AppResource.LBL_INV_PURCHASE_ORDERS, MenuTreeItemType.Report, "ITEM", 1, false, rm.BRule.AccessManager.Probe(ManagerRights.Reports.InventoryAndPurchase.Item.LBL_INV_PURCHASE_ORDERS) && !rm.BRule.AccessManager.CheckHasViewOnlyAccess(ManagerRights.Reports.InventoryAndPurchase.Item.LBL_INV_PURCHASE_ORDERS)));
      #endregion
      #region Configuration
      // The right names in this group reuse the resource label names, such as MERCH_ITEM for
      // CONFIG_ITEM. So a change to a label does not change which right is checked unless the
      // ManagerRights member also changes.
      result.Add(new MenuTreeItem("CONFIG", AppResource.TOOL_CONFIGURATION, MenuTreeItemType.Root, null, 0, false, true));
      result.Add(new MenuTreeItem("CONFIG_ITEM", AppResource.MERCH_ITEM, MenuTreeItemType.Report, "CONFIG", 1, false, rm.BRule.AccessManager.Probe(ManagerRights.Reports.InventoryAndPurchase.Configuration.MERCH_ITEM) && !rm.BRule.AccessManager.CheckHasViewOnlyAccess(ManagerRights.Reports.InventoryAndPurchase.Configuration.MERCH_ITEM)));
      result.Add(new MenuTreeItem("CONFIG_CHARGE", AppResource.INVOICES_TAB_CAPTION3, MenuTreeItemType.Report, "CONFIG", 1, false, rm.BRule.AccessManager.Probe(ManagerRights.Reports.InventoryAndPurchase.Configuration.INVOICES_TAB_CAPTION3) && !rm.BRule.AccessManager.CheckHasViewOnlyAccess(ManagerRights.Reports.InventoryAndPurchase.Configuration.INVOICES_TAB_CAPTION3)));
      // CONFIG_SUPPL is one of the three entries with true as the sixth argument, and CONFIG_PURCH
      // below is another.
      result.Add(new MenuTreeItem("CONFIG_SUPPL", AppResource.MERCH_SUPPLIERS, MenuTreeItemType.Report, "CONFIG", 1, true, rm.BRule.AccessManager.Probe(ManagerRights.Reports.InventoryAndPurchase.Configuration.MERCH_SUPPLIERS) && !rm.BRule.AccessManager.CheckHasViewOnlyAccess(ManagerRights.Reports.InventoryAndPurchase.Configuration.MERCH_SUPPLIERS)));
      result.Add(new MenuTreeItem("CONFIG_TERM", AppResource.COL_PAYTERMSID, MenuTreeItemType.Report, "CONFIG", 1, false, rm.BRule.AccessManager.Probe(ManagerRights.Reports.InventoryAndPurchase.Configuration.COL_PAYTERMSID) && !rm.BRule.AccessManager.CheckHasViewOnlyAccess(ManagerRights.Reports.InventoryAndPurchase.Configuration.COL_PAYTERMSID)));
      result.Add(new MenuTreeItem("CONFIG_SHIP", AppResource.LBL_SHIP_METHOD, MenuTreeItemType.Report, "CONFIG", 1, false, rm.BRule.AccessManager.Probe(ManagerRights.Reports.InventoryAndPurchase.Configuration.LBL_SHIP_METHOD) && !rm.BRule.AccessManager.CheckHasViewOnlyAccess(ManagerRights.Reports.InventoryAndPurchase.Configuration.LBL_SHIP_METHOD)));
      result.Add(new MenuTreeItem("CONFIG_PURCH", AppResource.MERCH_PURCHASERS, MenuTreeItemType.Report, "CONFIG", 1, true, rm.BRule.AccessManager.Probe(ManagerRights.Reports.InventoryAndPurchase.Configuration.MERCH_PURCHASERS) && !rm.BRule.AccessManager.CheckHasViewOnlyAccess(ManagerRights.Reports.InventoryAndPurchase.Configuration.MERCH_PURCHASERS)));
      #endregion
      #endregion

      // ToArray with typeof(MenuTreeItem) gives a typed MenuTreeItem[], which makes the cast
      // valid. A non-MenuTreeItem element in the list would make that conversion fail.
      return (MenuTreeItem[])result.ToArray(typeof(MenuTreeItem));
    }

    #endregion

    #endregion
  }

}

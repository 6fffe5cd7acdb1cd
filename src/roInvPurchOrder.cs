/*
 * Defines the inventory purchase order report, which lists item lines on purchase orders.
 * GetTableView declares six columns by hand instead of loading them from a schema. It then
 * attaches a query that joins each Item to its order entries, the order header, unit of measure,
 * category, department and supplier. Finally it restricts the rows to one document type and status
 * and sets the sort and filter columns.
 */
using MELDADEX.RMSPOP.DB;

namespace MELDADEX.POP.RP
{
   public class roInvPurchOrder : roBase
   {
      private const string CAPTION = "Inventory Purchase Orders";
      private const string c_strTemplateName = "ItemPurchOrder";

      internal roInvPurchOrder( ReportMgt rm )
         : base( rm )
      {
      }

      public override string ReportTitle
      {
         get
         {

            return MELDADEX.APP.Resources.AppResource.RPT_INV_PURCHASE_ORDERS;
         }
      }
      public override string TemplateName
      {
         get
         {

            return roInvPurchOrder.c_strTemplateName;
         }
      }

      protected override rrTableView GetTableView()
      {
         rrTable oTable = new rrTable( c_strTemplateName, CAPTION, "ID" );
         // Columns are declared here one at a time. The optional arguments name the table and
         // field each column maps to, such as POD_Order.Number for OrderNumber.
         oTable.AddColumn( new rrTableColumn( "ItemLookupCode", "Item Lookup Code", rrTableColumnType._String ) );
         oTable.AddColumn( new rrTableColumn( "DepartmentID", "Department", rrTableColumnType._Reference, "A", "DepartmentID", 1, "Department" ) );
         oTable.AddColumn( new rrTableColumn( "CategoryID", "Category", rrTableColumnType._Reference, "A", "CategoryID", 1, "Category" ) );
         oTable.AddColumn( new rrTableColumn( "SupplierCode", "Supplier", rrTableColumnType._String, "Supplier", "Code", 1, "Supplier" ) );
         oTable.AddColumn( new rrTableColumn( "OrderNumber", "Order Number", rrTableColumnType._String, "POD_Order", "Number" ) );
         oTable.AddColumn( new rrTableColumn( "RequiredDate", "Required Date", rrTableColumnType._DateTime, "POD_Order", "RequiredDate" ) );
         rrTableView oTableView = new rrTableView( oTable );

         //Here we go setup query
         rrQuery oQuery = new rrQuery( "A.ID, A.ItemLookupCode, A.ItemType, A.Description, A.DepartmentID, Department.code AS DepartmentCode, Department.Name AS DepartmentName, A.CategoryID, Category.Code AS CategoryCode, Category.Name AS CategoryName,POD_Order.ID AS OrderID, POD_Order.Number AS OrderNumber, POD_Order.RequiredDate, POD_Order.CurrencyID, POD_Order.SupplierID, Supplier.Code AS SupplierCode, Supplier.SupplierName, Supplier.ContactName, Supplier.PhoneNumber, POD_OrderEntry.UOMID, POA_UOM.Code AS UOMCode, POD_OrderEntry.Quantity, POD_OrderEntry.QtyReceived, POD_OrderEntry.QtyInvoiced, POD_OrderEntry.UnitCost, POD_OrderEntry.LineDiscRate FROM Item A INNER JOIN POD_OrderEntry ON A.ID = POD_OrderEntry.EntryID AND POD_OrderEntry.EntryType = 2 AND POD_OrderEntry.LineType = 0 INNER JOIN POD_Order ON POD_OrderEntry.OrderID = POD_Order.ID LEFT OUTER JOIN POA_UOM ON POD_OrderEntry.UOMID = POA_UOM.ID LEFT OUTER JOIN Category ON A.CategoryID = Category.ID LEFT OUTER JOIN Department ON A.DepartmentID = Department.ID LEFT OUTER JOIN Supplier ON POD_Order.SupplierID = Supplier.ID " );
         // The inner joins already drop items that never appear on an order entry with EntryType 2
         // and LineType 0. This filter then keeps only entries whose order has DocType 0 and
         // Status 1. An item that sits on three such orders therefore yields three rows.
         oQuery.Filters = "(POD_Order.DocType = 0) AND (POD_Order.Status = 1)";
         oTableView.Query = oQuery;

         // Rows are grouped by department code first, then by item lookup code within each
         // department.
         oTableView.SortColumn = "Department.code, A.ItemLookupCode";
         oTableView.FilterColumn = "RequiredDate";
         return oTableView;
      }
   }
}

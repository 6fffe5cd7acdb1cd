/*
 * Builds the buyback sale report. GetTableView first picks SQL expressions for profit and profit
 * ratio from the store's tax system and the TaxonSell and TaxonReturn settings. It then splices
 * them into a query over serial history rows, joined to their transaction entries, items, serials,
 * buyback properties and transactions. The result is bound to a BBSALE-schema table, sorted and
 * filtered by item lookup code, with history rows limited to Referencetype 1.
 */
using System;
using System.Linq;

using MELDADEX.RMSPOP.DB;
using MELDADEX.RMSPOP.Common;
using MELDADEX.APP.ReportViewer;
using MELDADEX.RMSPOP.Forms;

using MELDADEX.APP.Forms;
using MELDADEX.RV;

namespace MELDADEX.POP.RP
{
    class roBBSale : roBase
    {
        private const string REPORT_TITLE = "Buyback sale";
        private const string TEMPLATE_NAME = "BBSale";
        public int ReportType = 0;

        internal roBBSale(ReportMgt rm) : base(rm) { }

        public override string ReportTitle
        {
            get { return MELDADEX.APP.Resources.AppResource.RPT_BUYBACK_SALE; }
        }

        public override string TemplateName
        {
            get { return TEMPLATE_NAME; }
        }

        protected override rrTableView GetTableView()
        {
            // profitloss holds the profit expression and profitlossratio the profit ratio; both
            // are spliced into the query text below.
            string profitloss = "";
            string profitlossratio = "";

            // VAT stores use plain price minus actual cost whatever TaxonSell and TaxonReturn say:
            // price 100 and cost 60 give 40 and a ratio of 0.4. NULLIF turns a zero divisor into
            // NULL, so a zero price yields a NULL ratio instead of a division error.
            if (GetRM().BRule.Session.Store.TaxSystem == MELDADEX.APP.Core.Shared.Contracts.TaxSystemEnum.VAT)
            {
                profitloss = " Transactionentry.Price - RRBB_ItemSerialProperties.ActualCost ";
                profitlossratio = " (Transactionentry.Price - RRBB_ItemSerialProperties.ActualCost)/ NULLIF(Transactionentry.Price, 0) ";
            }

            else
            {
                // TaxonSell takes the resale's sales tax off the price; TaxonReturn takes the tax
                // of the buyback entry (TE) off the cost. With both set, price 100, tax 10, cost
                // 60 and TE tax 5 give (100-10)-(60-5) = 35 and a ratio of 35/90, about 0.39. The
                // four branches cover every combination, so profitloss and profitlossratio are
                // always set.
                if (GetRM().BRule.Configuration.TaxonReturn && GetRM().BRule.Configuration.TaxonSell)
                {
                    profitloss = " ( Transactionentry.Price - Transactionentry.salestax ) - ( RRBB_ItemSerialProperties.ActualCost -TE.salestax ) ";
                    profitlossratio = " ( (Transactionentry.Price- Transactionentry.salestax )  -( RRBB_ItemSerialProperties.ActualCost-TE.salestax ))/ NULLIF(Transactionentry.Price - Transactionentry.salestax, 0)  ";
                }
                else if (!GetRM().BRule.Configuration.TaxonReturn && GetRM().BRule.Configuration.TaxonSell)
                {
                    profitloss = " ( Transactionentry.Price - Transactionentry.salestax ) - RRBB_ItemSerialProperties.ActualCost ";
                    profitlossratio = " (( Transactionentry.Price - Transactionentry.salestax )- RRBB_ItemSerialProperties.ActualCost)/ NULLIF(Transactionentry.Price - Transactionentry.salestax, 0)";
                }
                else if (GetRM().BRule.Configuration.TaxonReturn && !GetRM().BRule.Configuration.TaxonSell)
                {
                    profitloss = " Transactionentry.Price - ( RRBB_ItemSerialProperties.ActualCost -TE.salestax )";
                    profitlossratio = " (Transactionentry.Price - ( RRBB_ItemSerialProperties.ActualCost -TE.salestax ))/ NULLIF(Transactionentry.Price, 0) ";
                }
                else if (!GetRM().BRule.Configuration.TaxonReturn && !GetRM().BRule.Configuration.TaxonSell)
                {
                    profitloss = " Transactionentry.Price - RRBB_ItemSerialProperties.ActualCost ";
                    profitlossratio = " (Transactionentry.Price - ( RRBB_ItemSerialProperties.ActualCost))/ NULLIF(Transactionentry.Price, 0) ";
                }
            }

            // str1 and str2 are placeholders filled below. Lines with negative quantity get an
            // empty ActualReSalePrice and zero profit and ratio, whatever their price. TE is the
            // entry recorded on the buyback properties row; it is LEFT JOINed, so with no match
            // TE.salestax is NULL and any branch that subtracts it yields NULL. The INNER JOINs
            // drop history rows lacking a properties row, a pop_RRBBTransaction row or an entry in
            // pop_RRBBItemsVw.
            string myQuery = "  A.Id ,Item.Id as ItemId," +
                "Transactionentry.Quantity , RR_SerialEntry.SerialNumber" +
                "   ,Item.ItemLookupCode,Item.Description,   " +
                "   RRBB_ItemSerialProperties.ActualCost as ActualCost ," +
                "     RRBB_ItemSerialProperties.ReSalePrice  as ReSalePrice ," +
                "    case when Transactionentry.Quantity  < 0 then '' else Transactionentry.Price end as ActualReSalePrice ," +
                "    case when Transactionentry.Quantity  < 0 then 0 else str1 end as Profitloss ," +
                "   case when Transactionentry.Quantity  < 0 then 0 else str2 end as ProfitlossPer ," +
                "    RRBB_ItemSerialProperties.Notes , Transactionentry.[transactionnumber]   ," +
                "  Item.DepartmentID, Department.code AS DepartmentCode , Department.Name AS DepartmentName, Item.CategoryID, " +
                "  Category.Code AS CategoryCode, Category.Name AS CategoryName  " +
                ",Customer.AccountNumber ,reasoncode.code as Returnreasoncode , reasoncode.description as Returnreasoncodedesc , [transaction].Time " +
                "    from RR_Serialhistory A  " +
                "  inner join Transactionentry on Transactionentry.id =A.TEId " +
                "  inner join [pop_RRBBItemsVw] on Transactionentry.ItemID = [pop_RRBBItemsVw].ID  " +
                "  inner join Item  WITH(NOLOCK) ON Transactionentry.ItemID " +
                " = Item.ID  " +
                "  inner join RR_SerialEntry on RR_SerialEntry.id = A.Serialentryid " +
                "  inner join RRBB_ItemSerialProperties  on A.Serialentryid=RRBB_ItemSerialProperties.RRSerialid " +
                "  inner join [transaction] ON [transaction].[transactionnumber] = Transactionentry.[transactionnumber] " +
                "  inner join [pop_RRBBTransaction] ON [pop_RRBBTransaction].[transactionnumber] = Transactionentry.[transactionnumber] " +
                "  left outer join Transactionentry TE on TE.id = RRBB_ItemSerialProperties.Transactionentryid  " +
                "  LEFT OUTER JOIN Category ON Item.CategoryID = Category.ID   " +
                "  LEFT OUTER JOIN Department ON Item.DepartmentID = Department.ID   " +
                "  LEFT OUTER JOIN reasoncode ON transactionentry.returnreasoncodeID = reasoncode.ID   " +
                "  LEFT  OUTER JOIN Customer  WITH(NOLOCK) ON [Transaction].CustomerID = Customer.ID ";
            // Replace swaps every occurrence, so no other text in the query may contain str1 or
            // str2. Doing str1 first works because neither profit expression contains a
            // placeholder.
            myQuery = myQuery.Replace("str1", profitloss);
            myQuery = myQuery.Replace("str2", profitlossratio);
            rrQuery query = new rrQuery(myQuery);

            // The condition is kept apart from the query text and limits history rows to
            // Referencetype 1.
            query.Filters = " A.Referencetype =1 ";

            // The table caption is the fixed English constant, while ReportTitle returns the
            // resource string.
            rrTable table = new rrTable(TEMPLATE_NAME, REPORT_TITLE, "ID");
            Manager.BRule.TableSchema.AddColumns(table, "BBSALE");
            rrTableView view = new rrTableView(table);
            view.Query = query;
            view.SortColumn = "Item.ItemLookupCode";
            view.FilterColumn = "Item.ItemLookupCode";
            return view;

        }
    }
}

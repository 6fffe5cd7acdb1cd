/*
 * Checks that each report object, built by key through ReportMgt's broker, loads rows from the
 * test database and narrows them under a user filter. It also pins down the rules of the SQL
 * layer's FillReport. The report tests create a business rule, create the report, call GetData and
 * read the first table of its Storage. The Fill helper instead builds an rrTableView by hand and
 * passes it, with an empty one-table DataSet, to FillReport.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using MELDADEX.APP.Core.Shared.Contracts;
using MELDADEX.POP.BO;
using MELDADEX.RMSPOP.DB;
using Xunit;

namespace MELDADEX.POP.RP.Tests
{
    /// <summary>
    /// The rows each report object reads from the SQL Server stand-in, and the rules of FillReport.
    /// </summary>
    public class ReportDataTests
    {
        /// <summary>
        /// Returns one column of the report's first loaded table as strings, in row order;
        /// Convert.ToString turns DBNull into an empty string, so null cells still give an entry.
        /// </summary>
        private static string[] Values(roBase ro, string column)
        {
            return ro.Storage.Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToString(r[column])).ToArray();
        }

        /// <summary>
        /// Runs once per listed key, so each of these reports must load rows, and its filter column
        /// must hold at least two distinct values in the sample data.
        /// </summary>
        [Theory]
        [InlineData("ORDER_PO")]
        [InlineData("ORDER_INVOICE")]
        [InlineData("ORDER_POD")]
        [InlineData("ORDER_TIME")]
        [InlineData("ORDER_COST")]
        [InlineData("ORDER_QTY")]
        [InlineData("TransferIn_In")]
        [InlineData("TransferOut_Out")]
        [InlineData("TransferIn_Details")]
        [InlineData("TransferOut_Details")]
        [InlineData("ORDER_ENQ")]
        [InlineData("ORDER_OD")]
        [InlineData("ORDER_RC")]
        [InlineData("ORDER_RCD")]
        [InlineData("ITEM_ORDER")]
        [InlineData("CONFIG_ITEM")]
        [InlineData("CONFIG_CHARGE")]
        [InlineData("CONFIG_SUPPL")]
        [InlineData("CONFIG_TERM")]
        [InlineData("CONFIG_SHIP")]
        [InlineData("CONFIG_PURCH")]
        [InlineData("CONFIG_PHY_INV")]
        [InlineData("BBG")]
        [InlineData("BBS")]
        [InlineData("BBSA")]
        [InlineData("BatchInfo")]
        public void ReportReadsSampleRowsAndItsFilterColumnNarrowsThem(string key)
        {
            roBase ro = new ReportMgt(TestEnvironment.CreateBusinessRule()).Broker.Create(key);
            // GetData fills ro.Storage and reports whether rows came back; an empty result gives
            // false, as the overdue test shows.
            Assert.True(ro.GetData());
            // The unfiltered row count is the upper bound for the filtered check below.
            int all = ro.Storage.Tables[0].Rows.Count;

            // As the filter dialog sets it: the first row's value, a one-day range for dates.
            // BatchInfo names no filter column; its first schema column stands in.
            rrTableColumn col = ro.TableView.Table[ro.TableView.FilterColumn ?? ro.TableView.Table.Columns[0].Name];
            // Taking the value from the first row guarantees that at least one row matches the
            // filter.
            object value = ro.Storage.Tables[0].Rows[0][col.Name];
            bool date = value is DateTime;
            // Clearing first means only this one condition applies on the reload.
            ro.TableView.UserFilters.Clear();
            ro.TableView.UserFilters.Add(date
                ? new rrFilterCondition(col, rrFilterComparisionOperator._Range, ((DateTime)value).Date, ((DateTime)value).Date)
                : new rrFilterCondition(col, rrFilterComparisionOperator._Equal, value));

            Assert.True(ro.GetData());
            string[] found = Values(ro, col.Name);
            // At least one row must stay (the first row's) and at least one must go, so a filter
            // that was ignored and returned every row fails here.
            Assert.InRange(found.Length, 1, all - 1);
            // Dates are compared by day on both sides, matching the one-day range; any other value
            // must equal the filter value exactly.
            Assert.All(ro.Storage.Tables[0].Rows.Cast<DataRow>(), r => Assert.Equal(date ? (object)((DateTime)value).Date : value, date ? (object)((DateTime)r[col.Name]).Date : r[col.Name]));
        }

        [Fact]
        public void OverdueReportListsOpenOrdersRequiredByTheWorkDate()
        {
            roBase ro = new ReportMgt(TestEnvironment.CreateBusinessRule()).Broker.Create("ORDER_OD");
            Assert.True(ro.GetData());
            // With the report's initial parameters all three open orders appear, PO-0001, PO-0002
            // and PO-0007.
            Assert.Equal(new[] { "PO-0001", "PO-0002", "PO-0007" }, Values(ro, "Number"));

            // PO-0001 is required 5 days ago, PO-0002 12 days ago, PO-0007 45 days ago.
            ((rohOrderOverdueParam)ro.Params).WorkDate = DateTime.Today.AddDays(-6);
            // A work date six days back keeps only the orders required before it: PO-0002 (12
            // days) and PO-0007 (45 days) stay, and PO-0001 (5 days) drops.
            Assert.True(ro.GetData());
            Assert.Equal(new[] { "PO-0002", "PO-0007" }, Values(ro, "Number"));

            ((rohOrderOverdueParam)ro.Params).WorkDate = DateTime.Today.AddDays(-50);
            // Fifty days back is earlier than every required date, so no row qualifies and GetData
            // reports false.
            Assert.False(ro.GetData());
        }

        /// <summary>
        /// Resale of PHONE-X1: price 349.99, sale tax 58.33, buyback cost 200.50, buyback tax 5.00.
        /// Resale of RING-GOLD: 199.90, 33.32, 95.75, 0.00; then its return (quantity -1): 0.
        /// </summary>
        [Theory]
        [InlineData(TaxSystemEnum.VAT, true, true, 149.49, 104.15)]
        [InlineData(TaxSystemEnum.BI, true, true, 96.16, 70.83)]
        [InlineData(TaxSystemEnum.BI, false, true, 91.16, 70.83)]
        [InlineData(TaxSystemEnum.BI, true, false, 154.49, 104.15)]
        [InlineData(TaxSystemEnum.BI, false, false, 149.49, 104.15)]
        public void BuybackSaleProfitFollowsTheTaxSettings(TaxSystemEnum taxSystem, bool taxOnReturn, bool taxOnSell, double phone, double ring)
        {
            // The expected values are price minus buyback cost, and under BI also less the sale
            // tax when TaxonSell is on and plus the buyback tax when TaxonReturn is on. For
            // PHONE-X1 with both on: 349.99 - 200.50 - 58.33 + 5.00 = 96.16. Under VAT with both
            // on it stays 149.49.
            BusinessRule br = TestEnvironment.CreateBusinessRule();
            br.Session.Store.TaxSystem = taxSystem;
            br.Configuration.TaxonReturn = taxOnReturn;
            br.Configuration.TaxonSell = taxOnSell;
            roBase ro = new ReportMgt(br).Broker.Create("BBSA");
            Assert.True(ro.GetData());

            // Sorting by Id puts the rows in phone, ring, return order to match the expected
            // array; the return line must give 0.
            double[] profit = ro.Storage.Tables[0].Rows.Cast<DataRow>().OrderBy(r => Convert.ToInt32(r["Id"])).Select(r => Convert.ToDouble(r["Profitloss"])).ToArray();
            // Rounding to two places removes floating-point noise from the double sums before the
            // exact comparison.
            Assert.Equal(new[] { phone, ring, 0 }, profit.Select(p => Math.Round(p, 2)).ToArray());
        }

        [Fact]
        public void ReportsListEachLineOnceUnderItsOwnColumns()
        {
            // DRILL-100 has two aliases.
            roBase items = new ReportMgt(TestEnvironment.CreateBusinessRule()).Broker.Create("CONFIG_ITEM");
            Assert.True(items.GetData());
            // Comparing the list with its distinct copy fails on any repeated code, so DRILL-100
            // must appear once despite its two aliases.
            Assert.Equal(Values(items, "ItemLookupCode").Distinct(), Values(items, "ItemLookupCode"));

            roBase enquiry = new ReportMgt(TestEnvironment.CreateBusinessRule()).Broker.Create("ORDER_ENQ");
            Assert.True(enquiry.GetData());
            // The enquiry row must carry the PO number and the separate OrderNumber value, each in
            // its own column.
            DataRow drill = enquiry.Storage.Tables[0].Rows.Cast<DataRow>().First(r => (string)r["ItemLookupCode"] == "DRILL-100");
            Assert.Equal("PO-0001", drill["Number"]);
            Assert.Equal("ACME-DR18", drill["OrderNumber"]);
        }

        /// <summary>
        /// Builds a view over a table named T keyed by ID, with the given query (written without
        /// its SELECT keyword), sort column and filters. FillReport loads it into a one-table
        /// DataSet, and the loaded table is returned.
        /// </summary>
        private static DataTable Fill(string query, string sortColumn, params rrFilterCondition[] conditions)
        {
            rrTableView view = new rrTableView(new rrTable("T", "T", "ID"));
            view.Query = new rrQuery(query);
            view.SortColumn = sortColumn;
            foreach (rrFilterCondition cond in conditions)
            {
                view.UserFilters.Add(cond);
            }
            DataSet storage = new DataSet();
            storage.Tables.Add(new DataTable("Table"));
            // Each call creates its own business rule.
            TestEnvironment.CreateBusinessRule().DbRms.Select.FillReport(storage, view);
            return storage.Tables[0];
        }

        private static string[] Codes(DataTable table)
        {
            return table.Rows.Cast<DataRow>().Select(r => (string)r["Code"]).ToArray();
        }

        [Fact]
        public void FillReportKeepsTheQuerysOwnOrderByLastAndElseSortsBySortColumn()
        {
            rrTableColumn code = new rrTableColumn("Code", "Code", rrTableColumnType.String);
            rrFilterCondition notFedex = new rrFilterCondition(code, rrFilterComparisionOperator._NotEqual, "FEDEX");

            // The ORDER BY at the end of the query wins over SortColumn, so the result is
            // descending, UPS then PICKUP, while the filter removes FEDEX.
            Assert.Equal(new[] { "UPS", "PICKUP" }, Codes(Fill("* From(select Code from POA_ShipVia )A order by Code DESC", "A.Code", notFedex)));
            // An ORDER BY inside the brackets is the derived table's own: SortColumn still applies.
            Assert.Equal(new[] { "PICKUP", "UPS" }, Codes(Fill("* From(select Code from POA_ShipVia order by Code DESC)A", "A.Code", notFedex)));
            // SortColumn may carry its own direction; A.Code DESC gives UPS before PICKUP.
            Assert.Equal(new[] { "UPS", "PICKUP" }, Codes(Fill("A.Code FROM POA_ShipVia A", "A.Code DESC", notFedex)));
        }

        [Fact]
        public void FillReportLeavesOutConditionsWithoutValue()
        {
            rrTableColumn code = new rrTableColumn("Code", "Code", rrTableColumnType.String);
            rrTableColumn id = new rrTableColumn("ID", "ID", rrTableColumnType.Number);
            // The null value and the blank Like pattern drop their conditions. PICKUP still
            // disappears, so the range keeps its upper bound of 2 while its null lower bound is
            // left out.
            DataTable table = Fill("A.Code FROM POA_ShipVia A", null,
                new rrFilterCondition(code, rrFilterComparisionOperator._Equal, null),
                new rrFilterCondition(code, rrFilterComparisionOperator._Like, " "),
                new rrFilterCondition(id, rrFilterComparisionOperator._Range, null, 2));
            Assert.Equal(new[] { "UPS", "FEDEX" }, Codes(table));
        }

        [Fact]
        public void FillReportDateRangeEndingTodayIncludesTheWholeDay()
        {
            rrTableColumn now = new rrTableColumn("Now", "Now", rrTableColumnType.DateTime);
            const string query = "* FROM (SELECT GETDATE() AS Now) A";
            // GETDATE returns the current time, which is later than midnight today, so a range or
            // _To ending today must reach the end of that day to keep the row; one ending
            // yesterday must drop it.
            Assert.Single(Fill(query, null, new rrFilterCondition(now, rrFilterComparisionOperator._Range, DateTime.Today.AddMonths(-1), DateTime.Today)).Rows);
            Assert.Single(Fill(query, null, new rrFilterCondition(now, rrFilterComparisionOperator._To, DateTime.Today)).Rows);
            Assert.Empty(Fill(query, null, new rrFilterCondition(now, rrFilterComparisionOperator._To, DateTime.Today.AddDays(-1))).Rows);
        }

        [Fact]
        public void FillReportPassesASyntaxErrorOnAsSqlException()
        {
            // The doubled FROM makes the statement invalid; the server's error must surface
            // unwrapped as a SqlException.
            Assert.Throws<SqlException>(() => Fill("A.Code FROM FROM POA_ShipVia A", null));
        }
    }
}

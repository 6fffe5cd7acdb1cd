/*
 * Opens custom reports from a generated .rst template through ReportMgt.PreviewReport and checks
 * their filter dialog, rows, filter button and history file. Each modal dialog is answered through
 * FilterDialogTests.Answer, which has to be registered before the call that shows the dialog. The
 * tests compare snapshots of open frmReport windows to tell whether a preview opened. Dispose
 * rethrows any exception caught inside a dialog answer, so a failed check there still fails the
 * test.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MELDADEX.POP.RP.Tests
{
    /// <summary>
    /// Custom reports opened from a .rst file (ReportMgt.PreviewReport), with their history file.
    /// </summary>
    public class CustomReportTests : IDisposable
    {
        /// <summary>
        /// xUnit calls this after each test, so an assertion that failed inside a dialog callback
        /// surfaces here.
        /// </summary>
        public void Dispose()
        {
            FilterDialogTests.ThrowFailure();
        }

        /// <summary>
        /// A report file in a new folder; returns its path without the extension (as the start passes it).
        /// </summary>
        private static string WriteReport(string query, string history)
        {
            // Each call gets its own GUID-named folder, so tests never share a template or a
            // history file.
            string dir = Path.Combine(Path.GetTempPath(), "custom-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string name = Path.Combine(dir, "Orders");
            // The query goes into the SelectQuery attribute unescaped, so it must contain no
            // double quote or markup character.
            File.WriteAllText(name + ".rst", "<Report Title=\"My orders\"><DataSources><SqlDataSource Name=\"Orders\" SelectQuery=\""
                + query + "\" ConnectionString=\"\"/></DataSources></Report>");
            // The history file lies beside the template: the path has no backslash here.
            if (history != null) File.WriteAllText(name + ".xml", history);
            // The path ends in "Orders" with no extension, e.g. .../custom-<guid>/Orders, and that
            // is what PreviewReport takes.
            return name;
        }

        [Fact]
        public void CustomReportListsItsColumnsAndPreviewsAndRefreshesItsRows()
        {
            // An unreadable history file is ignored.
            string name = WriteReport("SELECT Number, OrderDate, TotalAmount FROM POD_Order ORDER BY Number DESC", "<Filters>no|filter</Filters>");
            // Read once, so every date in the test refers to the same day.
            DateTime today = DateTime.Today;
            using (frmMain main = new frmMain(TestEnvironment.CreateBusinessRule()))
            {
                // Taken before the main form shows, so later calls to NewReports find only windows
                // this test opened.
                frmReport[] before = FilterDialogTests.NewReports(null);
                main.Show();
                string[] titles = null;
                // Collects the text of every label named lblTitle*, one per filter row, in control
                // order.
                FilterDialogTests.Answer<frmFilter>(f => titles = FilterDialogTests.All(f).OfType<Label>()
                    .Where(l => l.Name.StartsWith("lblTitle")).Select(l => l.Text).ToArray(), DialogResult.OK);
                main.ReportMgt.PreviewReport(name);
                // The titles follow the query's column order, with OrderDate shown as Order Date.
                Assert.Equal(new[] { "Number", "Order Date", "Total Amount" }, titles);

                frmReport report = FilterDialogTests.NewReports(before).Single();
                try
                {
                    CustomReportViewer viewer = FilterDialogTests.Find<CustomReportViewer>(report, "reportViewer1");
                    Assert.Equal(11, viewer.ReportViewer.Document.Rows.Count);
                    // The first row is TO-0002 because the query sorts by Number descending.
                    Assert.Equal("TO-0002", FilterDialogTests.Column(viewer, "Number")[0]);

                    // The filter button: a date range on the same window, the query's order kept.
                    FilterDialogTests.Answer<frmFilter>(f => FilterDialogTests.SetRange(f, today.AddDays(-12), today, 1), DialogResult.OK);
                    FilterDialogTests.Find<Button>(viewer, "filterButton").PerformClick();
                    // The filter re-queries inside the existing window rather than opening a
                    // second one.
                    Assert.Same(report, FilterDialogTests.NewReports(before).Single());
                    // The filtered rows keep the query's descending Number order.
                    Assert.Equal(new[] { "TO-0001", "TI-0001", "PO-0006", "PO-0005", "PO-0004" }, FilterDialogTests.Column(viewer, "Number"));

                    // Saved filters pre-fill the dialog; Cancel opens nothing.
                    File.WriteAllText(name + ".xml", "<Filters>OrderDate|Order Date|Date||_Range|"
                        + today.AddDays(-5).ToString("yyyy-MM-dd") + "|" + today.ToString("yyyy-MM-dd") + "</Filters>");
                    string saved = null;
                    // The history lists only OrderDate, so it fills row 0 and its from-date comes
                    // from the saved value.
                    FilterDialogTests.Answer<frmFilter>(f => saved = FilterDialogTests.Find<Label>(f, "lblTitle0").Text + " "
                        + FilterDialogTests.Find<DateTimePicker>(f, "dtpValue0").Value.ToString("yyyy-MM-dd"), DialogResult.Cancel);
                    main.ReportMgt.PreviewReport(name);
                    Assert.Equal("Order Date " + today.AddDays(-5).ToString("yyyy-MM-dd"), saved);
                    // Cancel opens nothing, so only the first window is still open.
                    Assert.Same(report, FilterDialogTests.NewReports(before).Single());
                }
                finally
                {
                    // Closing in finally keeps a failed test from leaving a window that would skew
                    // NewReports in later tests.
                    report.Close();
                }
            }
        }

        [Fact]
        public void CustomReportWithABadQueryShowsTheMessageAndOpensNothing()
        {
            string name = WriteReport("SELECT Number FROM NoSuchTable", null);
            using (frmMain main = new frmMain(TestEnvironment.CreateBusinessRule()))
            {
                frmReport[] before = FilterDialogTests.NewReports(null);
                main.Show();
                string message = null;
                // Any form is answered: if the filter dialog appears instead of the error, the
                // text "filter dialog" makes the assertion below fail.
                FilterDialogTests.Answer<Form>(f => message = f is frmFilter ? "filter dialog" : FilterDialogTests.MessageText(f), DialogResult.OK);
                main.ReportMgt.PreviewReport(name);
                Assert.Equal("The report query does not run. Please edit the report and check its query.", message);
                // The failing query must not leave a preview window open.
                Assert.Empty(FilterDialogTests.NewReports(before));
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;
using Xunit;

namespace MELDADEX.POP.RP.Tests
{
    /// <summary>
    /// The filter dialog (frmFilter) on a report, and the open report's filter button.
    /// </summary>
    public class FilterDialogTests : IDisposable
    {
        #region Helpers

        private static Exception failure;

        /// <summary>
        /// Answers the next modal form of type T; an exception of the action is kept (and thrown
        /// by Dispose) rather than left to stop the UI loop.
        /// </summary>
        internal static void Answer<T>(Action<T> action, DialogResult result) where T : Form
        {
            TestEnvironment.AnswerNextDialog<T>(f =>
            {
                try
                {
                    if (action != null) action(f);
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
            }, result);
        }

        /// <summary>
        /// Throws the exception kept by Answer, if any.
        /// </summary>
        internal static void ThrowFailure()
        {
            Exception ex = failure;
            failure = null;
            if (ex != null) throw ex;
        }

        public void Dispose()
        {
            ThrowFailure();
        }

        internal static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child)) yield return grandChild;
            }
        }

        internal static T Find<T>(Control parent, string name) where T : Control
        {
            return All(parent).OfType<T>().Single(c => c.Name == name);
        }

        /// <summary>
        /// Sets the dates of a filter row (a range row of a date column).
        /// </summary>
        internal static void SetRange(Control dialog, DateTime from, DateTime to, int row = 0)
        {
            DateTimePicker dtpFrom = Find<DateTimePicker>(dialog, "dtpValue" + row);
            DateTimePicker dtpTo = Find<DateTimePicker>(dialog, "dtpValueTo" + row);
            dtpFrom.Value = from;
            dtpFrom.Checked = true;
            dtpTo.Value = to;
            dtpTo.Checked = true;
        }

        /// <summary>
        /// The text of a Mono message box (drawn by the form, kept in a field).
        /// </summary>
        internal static string MessageText(Form box)
        {
            return (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
        }

        /// <summary>
        /// The open preview windows that are not in <paramref name="before"/>.
        /// </summary>
        internal static frmReport[] NewReports(frmReport[] before)
        {
            return Application.OpenForms.OfType<frmReport>().Except(before ?? new frmReport[0]).ToArray();
        }

        internal static string[] Column(CustomReportViewer viewer, string column)
        {
            return viewer.ReportViewer.Document.Rows.Select(r => r[column].Value).ToArray();
        }

        #endregion

        [Fact]
        public void DialogShowsAndSavesTheFiltersAndOptionsOfAReport()
        {
            ReportMgt rm = new ReportMgt(TestEnvironment.CreateBusinessRule());
            DateTime today = DateTime.Today;

            // The purchase order report: Order Date between a month ago and today, changed by the user.
            roBase po = rm.Broker.Create("ORDER_PO");
            using (frmFilter dialog = new frmFilter())
            {
                Assert.True(dialog.Init(po));
                Assert.Equal("Order Date", Find<Label>(dialog, "lblTitle0").Text);
                Assert.Equal(today.AddMonths(-1), Find<DateTimePicker>(dialog, "dtpValue0").Value.Date);
                Assert.Equal(today, Find<DateTimePicker>(dialog, "dtpValueTo0").Value.Date);
                Answer<frmFilter>(f => SetRange(f, today.AddDays(-12), today.AddDays(-2)), DialogResult.OK);
                Assert.Equal(DialogResult.OK, dialog.ShowDialog());
                dialog.Save(po);
            }
            Assert.Equal(today.AddDays(-12), po.TableView.UserFilters[0].Value);
            Assert.True(po.GetData());
            Assert.Equal(new[] { "PO-0004", "PO-0005" }, po.Storage.Tables[0].Rows.Cast<System.Data.DataRow>().Select(r => (string)r["Number"]).ToArray());

            // The overdue report: no saved condition (its filter column is offered, empty) and
            // the Work Date of its Options tab, which reaches the query.
            roBase overdue = rm.Broker.Create("ORDER_OD");
            bool shown = false;
            object shownDate = null;
            using (frmFilter dialog = new frmFilter())
            {
                Assert.True(dialog.Init(overdue));
                Assert.False(Find<DateTimePicker>(dialog, "dtpValue0").Checked);
                Answer<frmFilter>(f =>
                {
                    UltraTabControl tabs = Find<UltraTabControl>(f, "ultraTC");
                    tabs.SelectedTab = tabs.Tabs["OP"].TabPage;
                    UltraDateTimeEditor workDate = Find<UltraDateTimeEditor>(f, "datWorkDate");
                    shown = workDate.Visible && Find<Label>(f, "lblWorkDate").Text == "Work Date";
                    shownDate = workDate.Value;
                    workDate.Value = today.AddDays(-10);
                }, DialogResult.OK);
                dialog.ShowDialog();
                dialog.Save(overdue);
            }
            Assert.True(shown);
            Assert.Equal(today, shownDate);
            Assert.Equal(today.AddDays(-10), ((rohOrderOverdueParam)overdue.Params).WorkDate);
            Assert.All(overdue.TableView.UserFilters, c => Assert.Null(c.Value));
            Assert.True(overdue.GetData());
            Assert.Equal(new[] { "PO-0002", "PO-0007" }, overdue.Storage.Tables[0].Rows.Cast<System.Data.DataRow>().Select(r => (string)r["Number"]).ToArray());
        }

        [Fact]
        public void FilterButtonRequeriesTheOpenReport()
        {
            using (frmMain main = new frmMain(TestEnvironment.CreateBusinessRule()))
            {
                frmReport[] before = NewReports(null);
                main.Show();
                DateTime today = DateTime.Today;

                // Cancel leaves the report unopened.
                Answer<frmFilter>(null, DialogResult.Cancel);
                main.RunReport("ORDER_PO");
                Assert.Empty(NewReports(before));

                Answer<frmFilter>(null, DialogResult.OK);
                main.RunReport("ORDER_PO");
                frmReport report = NewReports(before).Single();
                try
                {
                    CustomReportViewer viewer = Find<CustomReportViewer>(report, "reportViewer1");
                    Button filterButton = Find<Button>(viewer, "filterButton");
                    Assert.Equal(6, viewer.ReportViewer.Document.Rows.Count);

                    // A filter matching nothing: the no-data message, the rows stay.
                    string message = null;
                    Answer<frmFilter>(f => SetRange(f, new DateTime(1990, 1, 1), new DateTime(1990, 2, 1)), DialogResult.OK);
                    Answer<Form>(f => message = MessageText(f), DialogResult.OK);
                    filterButton.PerformClick();
                    Assert.Equal("There is no data for this report.", message);
                    Assert.Equal(6, viewer.ReportViewer.Document.Rows.Count);

                    // A wider range: the same window shows the new rows.
                    Answer<frmFilter>(f => SetRange(f, today.AddDays(-90), today), DialogResult.OK);
                    filterButton.PerformClick();
                    Assert.Same(report, NewReports(before).Single());
                    Assert.Contains("PO-0007", Column(viewer, "Number"));
                    Assert.Equal(7, viewer.ReportViewer.Document.Rows.Count);
                }
                finally
                {
                    report.Close();
                }
            }
        }
    }
}

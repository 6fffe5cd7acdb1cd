/*
 * Drives the report UI end to end through a real main window. Menu reports run through RunReport
 * with the filter dialog answered, order documents run through ReportMgt.PrintOut, and template
 * lookups are called on ReportEngine directly. Modal dialogs block the calling code, so each test
 * schedules its answer with Answer or AnswerNextDialog before the call that opens them, and the
 * timers fire from the modal loop. Printed output is checked by reading PDFs with pdftotext, and
 * previews through the viewer of the last open frmReport. Path and order-type settings made on the
 * shared business rule hold for every later call in the same test.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MELDADEX.POP.BO;
using MELDADEX.POP.Common;
using MELDADEX.RMSPOP.BO;
using PerpetuumSoft.Reporting.View;
using Xunit;

namespace MELDADEX.POP.RP.Tests
{
    /// <summary>
    /// The report jobs (preview, print, design, order documents, hyperlinks, the viewer's toolbar)
    /// and the template-path rules of ReportEngine.
    /// </summary>
    public class ReportEngineTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own business rule and
        /// main window.
        /// </summary>
        private readonly BusinessRule br = TestEnvironment.CreateBusinessRule();
        private readonly frmMain main;
        /// <summary>
        /// Set one second back, so that a PDF stamped within the test's first second still counts
        /// as newer than the start.
        /// </summary>
        private readonly DateTime start = DateTime.Now.AddSeconds(-1);

        public ReportEngineTests()
        {
            this.main = new frmMain(this.br);
            this.main.Show();
        }

        public void Dispose()
        {
            // Disposes every form still open, newest first, so dialogs and previews left by a
            // failed test don't reach the next one; the list is copied because disposing removes
            // forms from OpenForms.
            foreach (Form form in Application.OpenForms.Cast<Form>().Reverse().ToList()) form.Dispose();
        }

        #region Helpers

        /// <summary>An order document's data: Number PO-0.. and a supplier.</summary>
        private static DataSet Orders(int count)
        {
            // Orders(2) gives the rows PO-0 / Supplier 0 and PO-1 / Supplier 1.
            DataSet data = new DataSet("DataSet");
            DataTable table = data.Tables.Add("Table");
            table.Columns.Add("Number");
            table.Columns.Add("SupplierName");
            for (int i = 0; i < count; i++) table.Rows.Add("PO-" + i, "Supplier " + i);
            return data;
        }

        /// <summary>Answers the next visible modal form that matches on the UI loop.</summary>
        private static void Answer(Func<Form, bool> match, Action<Form> action, DialogResult result)
        {
            // A WinForms timer ticks on the UI thread, so it still fires while a modal dialog runs
            // its own message loop.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Polls every 50 ms for the first visible modal form that passes the match; when
                // none is found, it waits for the next tick.
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Modal && match(f));
                if (form == null) return;
                // Disposing the timer on the first hit means only one dialog is answered.
                timer.Dispose();
                action?.Invoke(form);
                // The action may already have closed the form, for example by clicking Save;
                // setting DialogResult on a shown modal form closes it with that result.
                if (form.Visible) form.DialogResult = result;
            };
            timer.Start();
        }

        private static ReportViewer Preview()
        {
            // Takes the latest frmReport, since earlier previews from the same test may still be
            // open.
            frmReport report = Application.OpenForms.OfType<frmReport>().Last();
            return report.Controls.OfType<CustomReportViewer>().Single().ReportViewer;
        }

        private static Control Find(Control parent, string name)
        {
            // Searches all nested controls; First throws when no control has the name.
            return parent.Controls.Find(name, true).First();
        }

        private static string Text(string pdf)
        {
            // The - argument makes pdftotext write the text to standard output, which is read in
            // full.
            ProcessStartInfo info = new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(info)) return p.StandardOutput.ReadToEnd();
        }

        /// <summary>Waits for a PDF from the cups-pdf queue, newer than the test, holding the text.</summary>
        private string WaitForPrint(string text)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            // Retries up to 300 times with 100 ms pauses, about 30 seconds. Only PDFs newer than
            // the test start that hold the text count, so files from earlier runs are ignored.
            for (int i = 0; i < 300; i++, Thread.Sleep(100))
            {
                string pdf = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.pdf")
                    .Where(f => File.GetLastWriteTime(f) > this.start).FirstOrDefault(f => Text(f).Contains(text)) : null;
                if (pdf != null) return Text(pdf);
            }
            throw new TimeoutException("No printed PDF holds " + text);
        }

        /// <summary>The open template editor's text.</summary>
        private static string EditorText()
        {
            // Takes the last open form that contains a templateText control, which is the most
            // recently opened editor; Last throws when none is open.
            return Application.OpenForms.Cast<Form>().Select(f => f.Controls.Find("templateText", true).FirstOrDefault()).Last(t => t != null).Text;
        }

        private static string WriteTemplate(string title)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".rst");
            // A unique temp file holds a minimal template with only a Title, which the preview
            // then shows as the document title.
            File.WriteAllText(path, "<Report Title=\"" + title + "\"/>");
            return path;
        }

        #endregion

        [Fact]
        public void MenuReportPreviewsItsRows()
        {
            // RunReport shows the filter dialog modally, so its OK answer must be scheduled before
            // the call.
            TestEnvironment.AnswerNextDialog<frmFilter>(null, DialogResult.OK);
            this.main.RunReport("CONFIG_SHIP");

            ReportViewer viewer = Preview();
            Assert.Equal("Ship Methods", viewer.Document.Title);
            Assert.Contains("FEDEX", viewer.Document.Rows.Select(r => r["Code"].Value));
        }

        [Fact]
        public void MenuReportPrintsThroughThePrintDialog()
        {
            // Setting Output to Report makes RunReport print instead of previewing, so the Print
            // dialog is answered as well.
            this.main.ReportMgt.Output = ReportEngineOutput.Report;
            TestEnvironment.AnswerNextDialog<frmFilter>(null, DialogResult.OK);
            Answer(f => f.Text == "Print", null, DialogResult.OK);
            this.main.RunReport("ORDER_PO");

            string text = this.WaitForPrint("PO-0001");
            Assert.Contains("774.40", text);
            Assert.Contains("Page 1 of 1", text);
            // After printing, no preview window may be left open.
            Assert.Empty(Application.OpenForms.OfType<frmReport>());
        }

        [Fact]
        public void MenuReportDesignOpensItsTemplate()
        {
            // Disgin, as spelled, opens the template in the editor instead of running the report.
            this.main.ReportMgt.Output = ReportEngineOutput.Disgin;
            TestEnvironment.AnswerNextDialog<frmFilter>(null, DialogResult.OK);
            this.main.RunReport("CONFIG_SHIP");

            Assert.Contains("Title=\"Ship Methods\"", EditorText());
        }

        [Fact]
        public void PurchaseOrderByNamePreviewsWithoutFilterButton()
        {
            // Called by name, with no filter dialog, so the preview must hide its filter button
            // while keeping print.
            this.main.ReportMgt.PrintOut("PurchaseOrder", Orders(2), new rohParamBase(), this.br);

            ReportViewer viewer = Preview();
            Assert.Equal("Purchase Order", viewer.Document.Title);
            Assert.Equal(new[] { "PO-0", "PO-1" }, viewer.Document.Rows.Select(r => r["Number"].Value));
            frmReport report = Application.OpenForms.OfType<frmReport>().Single();
            Assert.False(Find(report, "filterButton").Visible);
            Assert.True(Find(report, "printButton").Visible);
        }

        [Fact]
        public void HyperlinkClickRaisesReportMgtHyperLink()
        {
            string clicked = null;
            this.main.ReportMgt.HyperLink += (s, e) => clicked = e.Hyperlink;
            this.main.ReportMgt.PrintOut("PurchaseOrder", Orders(3), new rohParamBase(), this.br);

            // Row index 1 of Orders(3) is PO-1, and the click must raise HyperLink with that
            // cell's value.
            Assert.True(Preview().ClickHyperlink(1, "Number"));
            Assert.Equal("PO-1", clicked);
        }

        [Fact]
        public void ViewerToolbarPagesZoomsRefreshesPrintsAndExports()
        {
            // 120 rows span several pages, so next, last and first move to different page indexes.
            DataSet data = Orders(120);
            this.main.ReportMgt.PrintOut("PurchaseOrder", data, new rohParamBase(), this.br);
            frmReport report = Application.OpenForms.OfType<frmReport>().Single();
            ReportViewer viewer = Preview();
            Action<string> click = name => ((Button)Find(report, name)).PerformClick();

            click("nextButton");
            Assert.Equal(1, viewer.PageIndex);
            click("lastButton");
            Assert.Equal(viewer.PageCount - 1, viewer.PageIndex);
            click("firstButton");
            Assert.Equal(0, viewer.PageIndex);
            click("zoomInButton");
            Assert.Equal(1.25f, viewer.Zoom);

            // Refresh rebuilds the document from the same DataSet, so a row added after previewing
            // shows up.
            data.Tables[0].Rows.Add("PO-NEW", "Late supplier");
            click("refreshButton");
            Assert.Equal("PO-NEW", viewer.Document.Rows.Last()["Number"].Value);

            click("printButton");
            Assert.Contains("PO-NEW", this.WaitForPrint("Late supplier"));

            string pdf = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            // The Save As dialog is modal, so its answer is queued before the click: the action
            // types the PDF path over the default name and presses Save.
            Answer(f => f.Text == "Save As", f =>
            {
                f.Controls.OfType<ComboBox>().Single(c => c.Text == "Purchase Order").Text = pdf;
                ((Button)f.Controls.Cast<Control>().Single(c => c.Text == "Save")).PerformClick();
            }, DialogResult.OK);
            click("ExportButton");
            Assert.Contains("PO-NEW", Text(pdf));
        }

        [Fact]
        public void OrderDocumentByNameTakesTheOrderTypeTemplate()
        {
            string hq = WriteTemplate("HQ order");
            string message = null;

            // The order type's HQ path wins; a receipt takes the invoice path whatever the type.
            this.br.strOrderType = "ORDER_PURCHASE";
            this.br.Session.Config.PathPurchaseOrder = hq;
            this.main.ReportMgt.PrintOut("PurchaseOrder", Orders(1), null, this.br);
            Assert.Equal("HQ order", Preview().Document.Title);
            this.br.Session.Config.PathInvoice = hq;
            this.main.ReportMgt.PrintOut("PurhaseReceipt", Orders(1), null, this.br);
            Assert.Equal("HQ order", Preview().Document.Title);

            // An empty path falls back to PopReports; a missing file is reported, not thrown.
            this.br.Session.Config.PathPurchaseOrder = "";
            this.main.ReportMgt.PrintOut("PurchaseOrder", Orders(1), null, this.br);
            Assert.Equal("Purchase Order", Preview().Document.Title);
            this.br.Session.Config.PathPurchaseOrder = hq + ".missing";
            // The message box is found by its caption, leaving out the main window that has the
            // same caption. Its text is read from the private msgbox_text field before the box is
            // closed.
            Answer(f => f.Text == "Store Operations Manager" && f != this.main, f => message = (string)f.GetType()
                .GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(f), DialogResult.OK);
            this.main.ReportMgt.PrintOut("PurchaseOrder", Orders(1), null, this.br);
            Assert.Equal(hq + ".missing not found.", message);
        }

        [Fact]
        public void EngineTakesTheOrderTypePathAndReportsAMissingOne()
        {
            string missing = Path.Combine(Path.GetTempPath(), "missing.rst");
            ReportEngine engine = new ReportEngine();
            // Each order type reads its own path setting; all four point at the same missing file,
            // so whichever one is chosen must report it.
            this.br.Session.Config.PathPurchaseOrder = missing;
            this.br.Session.Config.PathTransferIn = missing;
            this.br.Session.Config.PathTransferOut = missing;
            this.br.Session.Config.PathInvoice = missing;

            this.br.strOrderType = "ORDER_INVOICE";
            // Print, Preview, Design and GetFile throw a ValidationException carrying the path and
            // "not found.", whereas PrintOut shows the same text in a message box.
            Assert.Equal(missing + " not found.", Assert.Throws<ValidationException>(() => engine.Print("OrderPurchase", Orders(1), null, this.br)).Message);
            this.br.strOrderType = "ORDER_TRANSFERIN";
            Assert.Equal(missing + " not found.", Assert.Throws<ValidationException>(() => engine.Preview("OrderPurchase", Orders(1), null, this.br)).Message);
            this.br.strOrderType = "ORDER_TRANSFEROUT";
            Assert.Equal(missing + " not found.", Assert.Throws<ValidationException>(() => engine.Design("OrderPurchase", Orders(1), null, this.br)).Message);
            this.br.strOrderType = "ORDER_PURCHASE";
            Assert.Equal(missing + " not found.", Assert.Throws<ValidationException>(() => engine.GetFile("OrderPurchase", Orders(1), null, "", "", "", "po", this.br)).Message);
            // An empty last argument makes GetFile return null without reporting the missing
            // template.
            Assert.Null(engine.GetFile("OrderPurchase", Orders(1), null, "", "", "", "", this.br));
        }

        [Fact]
        public void EngineFallsBackToPopReportsOnAnEmptyPath()
        {
            ReportEngine engine = new ReportEngine();
            this.br.strOrderType = "ORDER_PURCHASE";

            // With the purchase order path left unset, the PopReports template titled Purchase
            // Orders is used; GetFile returns a PDF path that pdftotext can read.
            Assert.Contains("Purchase Orders", Text(engine.GetFile("OrderPurchase", Orders(1), null, "", "", "", "po-file", this.br)));
            engine.Preview("OrderPurchase", Orders(1), null, this.br);
            Assert.Equal("Purchase Orders", Preview().Document.Title);
            engine.Design("OrderPurchase", Orders(1), null, this.br);
            Assert.Contains("Title=\"Purchase Orders\"", EditorText());
            Answer(f => f.Text == "Print", null, DialogResult.OK);
            engine.Print("OrderPurchase", Orders(1), null, this.br);
            Assert.Contains("PO-0", this.WaitForPrint("Purchase Orders"));
        }
    }
}

/*
 * Exports order documents to PDF, mails them and drives the viewer's e-mail button, reading the
 * produced PDFs back as text. OrderLines loads the lines of order 1 from the test database as the
 * data that POFile and SendMail receive. PdfText runs pdftotext on a written file. The mail test
 * starts a local aiosmtpd Mailbox server, points the static AppSettings.Smtp at it and restores
 * the port in finally. The button test listens on GateWay.Session.ToolButtonClicked and checks the
 * event and the exported file only after the window is closed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MELDADEX.APP.Common;
using MELDADEX.APP.ReportViewer.Shared;
using MELDADEX.POP.BO;
using MELDADEX.SR.Rules;
using Xunit;

namespace MELDADEX.POP.RP.Tests
{
    /// <summary>
    /// Order documents as PDF and by mail (ReportMgt.POFile/SendMail) and the viewer's e-mail button.
    /// </summary>
    public class MailTests
    {
        /// <summary>
        /// The failure case uses SmtpPort + 1, so nothing may listen on that port.
        /// </summary>
        private const int SmtpPort = 2526;

        /// <summary>
        /// The lines of order PO-0001 as the order screens pass them.
        /// </summary>
        private static DataSet OrderLines()
        {
            DataSet data = new DataSet();
            // The adapter is disposed after Fill; the filled DataSet stays usable.
            using (SqlDataAdapter adapter = new SqlDataAdapter("SELECT Number, Description, Quantity, UnitCost FROM POD_OrderEntryVw WHERE OrderID = 1", TestEnvironment.ConnectionString))
            {
                adapter.Fill(data);
            }
            return data;
        }

        private static string PdfText(string path)
        {
            // The "-" argument makes pdftotext write to standard output, and the path is quoted so
            // spaces survive; redirecting output requires UseShellExecute = false.
            Process pdftotext = Process.Start(new ProcessStartInfo("pdftotext", "\"" + path + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            // Reading to the end before WaitForExit keeps a full output pipe from blocking the
            // child process.
            string text = pdftotext.StandardOutput.ReadToEnd();
            pdftotext.WaitForExit();
            return text;
        }

        /// <summary>
        /// Walks depth-first and yields each parent before its children, so every nested control is
        /// reached.
        /// </summary>
        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in All(c)) yield return d;
            }
        }

        [Fact]
        public void POFileWritesTheOrderAsTempPdf()
        {
            BusinessRule br = TestEnvironment.CreateBusinessRule();
            using (frmMain main = new frmMain(br))
            {
                // The nulls fill the optional arguments; the name "PO-0001-file" becomes
                // PO-0001-file.pdf in the temp folder.
                string path = main.ReportMgt.POFile("PurchaseOrder", OrderLines(), null, null, null, null, "PO-0001-file", br);
                try
                {
                    Assert.Equal(Path.Combine(Path.GetTempPath(), "PO-0001-file.pdf"), path);
                    string text = PdfText(path);
                    Assert.Contains("Purchase Order", text);
                    Assert.Contains("PO-0001", text);
                    Assert.Contains("Cordless drill 18V", text);
                }
                finally
                {
                    // The PDF is deleted even when an assertion fails.
                    File.Delete(path);
                }

                // With an empty name no file is written and null is returned.
                Assert.Null(main.ReportMgt.POFile("PurchaseOrder", OrderLines(), null, null, null, null, "", br));
            }
        }

        [Fact]
        public void SendMailDeliversThePdfAndDeletesItAlsoOnFailure()
        {
            string box = Path.Combine(Path.GetTempPath(), "mail-tests-" + Guid.NewGuid().ToString("N"));
            // The Mailbox handler stores each received message as a file under the box folder,
            // which the test reads back.
            Process smtp = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-m aiosmtpd -n -l 127.0.0.1:" + SmtpPort + " -c aiosmtpd.handlers.Mailbox " + box) { UseShellExecute = false });
            try
            {
                // Waits until the server accepts connections, so the first send does not race its
                // startup.
                TestEnvironment.WaitForPort(SmtpPort);
                AppSettings.Smtp.Host = "127.0.0.1";
                AppSettings.Smtp.Port = SmtpPort;
                AppSettings.Smtp.From = "reports@store.example";
                BusinessRule br = TestEnvironment.CreateBusinessRule();
                string temp = Path.Combine(Path.GetTempPath(), "PO-0001-mail.pdf");
                using (frmMain main = new frmMain(br))
                {
                    main.ReportMgt.SendMail("PurchaseOrder", OrderLines(), null, "supplier@acme.example", "Order PO-0001", "Please deliver.", "PO-0001-mail", br);
                    // SendMail removes the temporary PDF once the message has gone.
                    Assert.False(File.Exists(temp));
                    // Single also proves that exactly one message arrived.
                    string message = File.ReadAllText(Directory.GetFiles(box, "*", SearchOption.AllDirectories).Single());
                    Assert.Contains("To: supplier@acme.example", message);
                    Assert.Contains("From: reports@store.example", message);
                    Assert.Contains("Subject: Order PO-0001", message);
                    Assert.Contains("name=PO-0001-mail.pdf", message);
                    Assert.Contains("Please deliver.", message);

                    // Nothing listens on the next port: sending fails and the temp file still goes.
                    AppSettings.Smtp.Port = SmtpPort + 1;
                    // Only the failure itself is checked, so any exception type passes.
                    Assert.ThrowsAny<Exception>(() => main.ReportMgt.SendMail("PurchaseOrder", OrderLines(), null, "supplier@acme.example", "Order", "", "PO-0001-mail", br));
                    Assert.False(File.Exists(temp));
                }
            }
            finally
            {
                // Runs even when an assertion fails: the port setting is reset, the server is
                // stopped and the mailbox folder is removed.
                AppSettings.Smtp.Port = 2525;
                smtp.Kill();
                if (Directory.Exists(box)) Directory.Delete(box, true);
            }
        }

        [Fact]
        public void EmailButtonExportsTheOpenReportAndTellsTheSession()
        {
            BusinessRule br = TestEnvironment.CreateBusinessRule();
            // A GUID in the name keeps parallel or repeated runs from colliding.
            string file = Path.Combine(Path.GetTempPath(), "ship-methods-" + Guid.NewGuid().ToString("N") + ".pdf");
            List<ToolButtonEventArgs> heard = new List<ToolButtonEventArgs>();
            using (frmMain main = new frmMain(br))
            {
                main.Show();
                // Subscribed before the click, so the event raised by the e-mail button is
                // recorded.
                GateWay.Session.ToolButtonClicked += (s, e) => heard.Add(e);
                TestEnvironment.AnswerNextDialog<frmFilter>(null, DialogResult.OK);
                main.RunReport("CONFIG_SHIP");
                frmReport report = Application.OpenForms.OfType<frmReport>().Single();
                try
                {
                    // Types the target path into the export dialog and confirms it with its own OK
                    // button.
                    TestEnvironment.AnswerNextDialog<frmMailExport>(f =>
                    {
                        f.Controls["txtFileName"].Text = file;
                        ((Button)f.Controls["cmdOK"]).PerformClick();
                    }, DialogResult.OK);
                    // Takes the first visible button named emailButton among all nested controls
                    // of the report.
                    All(report).OfType<Button>().First(b => b.Name == "emailButton" && b.Visible).PerformClick();
                }
                finally
                {
                    report.Close();
                }
            }

            try
            {
                // Checked after the window is closed: exactly one event, sent as "email", carrying
                // the chosen path, and the PDF holds the report's text.
                Assert.Equal("email", heard.Single().Sender);
                Assert.Equal(file, heard.Single().Params);
                Assert.Contains("UPS Ground", PdfText(file));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}

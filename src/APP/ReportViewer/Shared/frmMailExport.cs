using System;
using System.IO;
using System.Windows.Forms;
using MELDADEX.RMSPOP.Common;
using PerpetuumSoft.Reporting.Components;
using PerpetuumSoft.Reporting.Export.Pdf;

namespace MELDADEX.APP.ReportViewer.Shared
{
    /// <summary>
    /// Asks for a file name and exports the shown report there as PDF, for sending by mail.
    /// On OK the file is written and <see cref="ExportFileName"/> holds its path.
    /// </summary>
    public class frmMailExport : Form
    {
        #region Fields

        private TextBox txtFileName;
        private readonly IReportSource source;
        private string exportFileName;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the dialog for the report; the file name is prefilled with the temp folder and
        /// the document title.
        /// </summary>
        public frmMailExport(IReportSource source)
        {
            this.source = source;
            string title = source != null && source.Document != null && !string.IsNullOrEmpty(source.Document.Title) ? source.Document.Title : "Report";
            this.txtFileName = new TextBox { Name = "txtFileName", Location = new System.Drawing.Point(76, 12), Width = 300 };
            this.txtFileName.Text = Path.Combine(Path.GetTempPath(), string.Join("_", title.Split(Path.GetInvalidFileNameChars())) + ".pdf");
            Button cmdBrowse = new Button { Name = "cmdBrowse", Text = "...", Location = new System.Drawing.Point(382, 11), Size = new System.Drawing.Size(30, 22) };
            Button cmdOK = new Button { Name = "cmdOK", Text = "OK", Location = new System.Drawing.Point(256, 48) };
            Button cmdCancel = new Button { Name = "cmdCancel", Text = "Cancel", Location = new System.Drawing.Point(337, 48), DialogResult = DialogResult.Cancel };
            cmdBrowse.Click += this.cmdBrowse_Click;
            cmdOK.Click += this.cmdOK_Click;
            this.Controls.AddRange(new Control[] { new Label { Text = "File name:", Location = new System.Drawing.Point(12, 15), Width = 60 }, this.txtFileName, cmdBrowse, cmdOK, cmdCancel });
            this.AcceptButton = cmdOK;
            this.CancelButton = cmdCancel;
            this.ClientSize = new System.Drawing.Size(424, 83);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Export for e-mail";
        }

        #endregion

        #region Properties

        /// <summary>
        /// Path of the exported PDF file; null until OK succeeded.
        /// </summary>
        public string ExportFileName
        {
            get { return this.exportFileName; }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Lets the user choose the file with a save dialog.
        /// </summary>
        private void cmdBrowse_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dlgSave = new SaveFileDialog { Filter = "PDF files (*.pdf)|*.pdf", DefaultExt = "pdf", FileName = this.txtFileName.Text })
            {
                if (dlgSave.ShowDialog(this) == DialogResult.OK) this.txtFileName.Text = dlgSave.FileName;
            }
        }

        /// <summary>
        /// Exports the report (rendered first if not shown yet) to the file and closes with OK; a
        /// missing file name or report, or a failed export, leaves the dialog open.
        /// </summary>
        private void cmdOK_Click(object sender, EventArgs e)
        {
            string fileName = this.txtFileName.Text.Trim();
            if (fileName.Length == 0 || this.source == null)
            {
                GlobalRMS.HandleValidation(fileName.Length == 0 ? "Enter the name of the file to export to." : "No report to export.");
                return;
            }
            try
            {
                fileName = Path.GetFullPath(fileName);
                using (PdfExportFilter pdfExportFilter = new PdfExportFilter())
                {
                    pdfExportFilter.Export(this.source.Document ?? this.source.RenderDocument(), fileName, false);
                }
            }
            catch (Exception ex)
            {
                GlobalRMS.HandleError(ex.Message);
                return;
            }
            this.exportFileName = fileName;
            this.DialogResult = DialogResult.OK;
        }

        #endregion
    }
}

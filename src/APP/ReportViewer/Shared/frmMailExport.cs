using System;
using System.IO;
using System.Windows.Forms;
using MELDADEX.RMSPOP.BO;
using MELDADEX.RMSPOP.Common;
using PerpetuumSoft.Reporting.Components;
using PerpetuumSoft.Reporting.Document;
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

        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.Button cmdBrowse;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The report to export (may be null: OK then reports that there is nothing to export).
        /// </summary>
        private readonly IReportSource source;

        /// <summary>
        /// The written file, set on OK.
        /// </summary>
        private string exportFileName;

        #endregion

        #region Constructors & Destructors

        /// <summary>
        /// Creates the dialog for the given report; the file name is prefilled with
        /// &lt;temp folder&gt;\&lt;document title&gt;.pdf.
        /// </summary>
        /// <param name="source">The shown report.</param>
        public frmMailExport(IReportSource source)
        {
            // Required for Windows Form Designer support
            this.InitializeComponent();

            this.source = source;
            this.txtFileName.Text = Path.Combine(Path.GetTempPath(), frmMailExport.SafeFileName(this.DocumentTitle()) + ".pdf");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblFileName = new System.Windows.Forms.Label();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.cmdBrowse = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblFileName
            // 
            this.lblFileName.Location = new System.Drawing.Point(12, 15);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(60, 16);
            this.lblFileName.TabIndex = 0;
            this.lblFileName.Text = "File name:";
            // 
            // txtFileName
            // 
            this.txtFileName.Location = new System.Drawing.Point(76, 12);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(300, 20);
            this.txtFileName.TabIndex = 1;
            // 
            // cmdBrowse
            // 
            this.cmdBrowse.Location = new System.Drawing.Point(382, 11);
            this.cmdBrowse.Name = "cmdBrowse";
            this.cmdBrowse.Size = new System.Drawing.Size(30, 22);
            this.cmdBrowse.TabIndex = 2;
            this.cmdBrowse.Text = "...";
            this.cmdBrowse.Click += new System.EventHandler(this.cmdBrowse_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(256, 48);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 3;
            this.cmdOK.Text = "OK";
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(337, 48);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 4;
            this.cmdCancel.Text = "Cancel";
            // 
            // frmMailExport
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(424, 83);
            this.Controls.Add(this.lblFileName);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.cmdBrowse);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMailExport";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export for e-mail";
            this.ResumeLayout(false);
            this.PerformLayout();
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
            using (SaveFileDialog dlgSave = new SaveFileDialog())
            {
                dlgSave.Filter = "PDF files (*.pdf)|*.pdf|All files (*.*)|*.*";
                dlgSave.DefaultExt = "pdf";
                dlgSave.AddExtension = true;
                dlgSave.OverwritePrompt = true;
                string current = this.txtFileName.Text.Trim();
                if (current.Length > 0)
                {
                    try
                    {
                        dlgSave.InitialDirectory = Path.GetDirectoryName(current);
                        dlgSave.FileName = Path.GetFileName(current);
                    }
                    catch (ArgumentException)
                    {
                        // An invalid path is not prefilled.
                    }
                }
                if (dlgSave.ShowDialog(this) == DialogResult.OK)
                {
                    this.txtFileName.Text = dlgSave.FileName;
                }
            }
        }

        /// <summary>
        /// Exports the report to the given file and closes with OK; a missing file name or
        /// report leaves the dialog open.
        /// </summary>
        private void cmdOK_Click(object sender, EventArgs e)
        {
            string fileName = this.txtFileName.Text.Trim();
            if (fileName.Length == 0)
            {
                GlobalRMS.HandleValidation("Enter the name of the file to export to.");
                this.txtFileName.Select();
                return;
            }

            try
            {
                if (this.source == null)
                {
                    throw new ValidationException("No report to export.");
                }

                fileName = Path.GetFullPath(fileName);
                if (!string.Equals(Path.GetExtension(fileName), ".pdf", StringComparison.OrdinalIgnoreCase))
                {
                    fileName += ".pdf";
                }

                Document document = this.source.Document;
                if (document == null)
                {
                    // Not shown yet: render it first.
                    this.source.RenderDocument();
                    document = this.source.Document;
                }
                if (document == null)
                {
                    throw new ValidationException("No report to export.");
                }

                string folder = Path.GetDirectoryName(fileName);
                if (!string.IsNullOrEmpty(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                using (PdfExportFilter pdfExportFilter = new PdfExportFilter())
                {
                    pdfExportFilter.Export(document, fileName, false);
                }
            }
            catch (ValidationException ex)
            {
                GlobalRMS.HandleValidation(ex.Message);
                return;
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

        #region Helpers

        /// <summary>
        /// Title of the report document, else "Report".
        /// </summary>
        private string DocumentTitle()
        {
            string title = null;
            if (this.source != null && this.source.Document != null)
            {
                title = this.source.Document.Title;
            }
            return string.IsNullOrEmpty(title) ? "Report" : title;
        }

        /// <summary>
        /// The title with the characters a file name cannot hold replaced by '_'.
        /// </summary>
        private static string SafeFileName(string title)
        {
            char[] chars = title.Trim().ToCharArray();
            char[] invalid = Path.GetInvalidFileNameChars();
            for (int i = 0; i < chars.Length; i++)
            {
                if (Array.IndexOf(invalid, chars[i]) >= 0)
                {
                    chars[i] = '_';
                }
            }
            return new string(chars);
        }

        #endregion
    }
}

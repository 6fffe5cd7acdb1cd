/*
 * Holds two helpers for reports. FormatHlp turns values into display strings for templates. It has
 * plain and "blank" number and currency formatting, where blank returns null for null, DBNull or
 * zero, and it can look up option text. frmFilter is a dialog with a Filters tab that hosts the
 * advanced filter and an Options tab that hosts the report's own option panel and a sort-order
 * list. Init fills the dialog from a roBase and must run before Save, because Save writes back
 * through the panel that Init installed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MELDADEX.RMSPOP.Common;
using MELDADEX.RMSPOP.Forms;
using MELDADEX.POP.BO;

namespace MELDADEX.POP.RP
{
    #region Formatting helpers for templates

    public class FormatHlp
    {
        /// <summary>
        /// The standard currency format, applied with the culture of the chosen currency rather
        /// than the current culture.
        /// </summary>
        const string defCurs = "{0:c}";

        private BusinessRule br;
        /// <summary>
        /// Caches the most recently looked-up currency. It is replaced only when the requested ID
        /// differs, so alternating between two IDs causes a lookup on every call.
        /// </summary>
        private horCurrency horCurs=null;

        public FormatHlp(BusinessRule br)
        {
            this.br = br;
        }

        public string Number(object val)
        {
            return(Number(val, null));
        }


        /// <summary>
        /// A null or empty format gives "{0}"; "N2" builds "{0:N2}". Both use the current culture,
        /// and a null value formats as an empty string.
        /// </summary>
        public string Number(object val, string format)
        {
            if (format == null || format == "")
                return(string.Format("{0}", val));
            else
                return(string.Format("{0:" + format + "}", val));
        }


        public string NumberBlank(object val)
        {
            return(NumberBlank(val, null));
        }


        public string NumberBlank(object val, string format)
        {
            if (val == null || Convert.IsDBNull(val) || Convert.ToDouble(val) == 0)
                return(null);
            else
                return(Number(val, format));
        }

        public string Currency(int CurrencyID, object val)
        {
            // Looks the currency up again only on a cache miss.
            if (horCurs == null || horCurs.ID != CurrencyID) horCurs = br.Shared.Currency[CurrencyID];
            return(string.Format(horCurs.Culture, defCurs, val));
        }


        public string CurrencyBlank(int CurrencyID, object val)
        {
            // Follows the same blank rule as NumberBlank: null, DBNull or zero gives null.
            if (val == null || Convert.IsDBNull(val) || Convert.ToDouble(val) == 0)
                return(null);
            else
                return(Currency(CurrencyID, val));
        }


        public string OptionText(string index, object val, int type)
        {
            // Passes the lookup straight to the session's TextOpt indexer.
            return(br.Session.TextOpt[index, val, type]);
        }

    }

    #endregion


    /// <summary>
    /// Summary description for frmFilter.
    /// </summary>
    public class frmFilter : System.Windows.Forms.Form
    {
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private MELDADEX.RMSPOP.Forms.RrAdvFilter AdvFilter;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private System.Windows.Forms.Label lblSortOrder;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cboSortOrder;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTC;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.Misc.UltraButton cmdCancel;
        private Infragistics.Win.Misc.UltraButton cmdOK;

        #region Constructors & Destructors
        /// <summary>
        /// The option panel currently hosted on the Options tab. Init uses it to remove the
        /// previous panel when the dialog is reused.
        /// </summary>
        private MELDADEX.POP.RP.pnlReportBase pnlReport = null;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public frmFilter()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }



        /// <summary>
        /// Runs every time the form becomes active, not just the first time it is shown.
        /// </summary>
        private void frmFilter_Activated(object sender, System.EventArgs e)
        {
            AdvFilter.ActivateFieldEditor();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Window Designer

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.lblSortOrder = new System.Windows.Forms.Label();
            this.cboSortOrder = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraTC = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.cmdCancel = new Infragistics.Win.Misc.UltraButton();
            this.cmdOK = new Infragistics.Win.Misc.UltraButton();
            this.AdvFilter = new MELDADEX.RMSPOP.Forms.RrAdvFilter();
            this.ultraTabPageControl1.SuspendLayout();
            this.ultraTabPageControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboSortOrder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTC)).BeginInit();
            this.ultraTC.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.AdvFilter);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 20);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(378, 295);
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.lblSortOrder);
            this.ultraTabPageControl2.Controls.Add(this.cboSortOrder);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(378, 295);
            // 
            // lblSortOrder
            // 
            this.lblSortOrder.Location = new System.Drawing.Point(8, 272);
            this.lblSortOrder.Name = "lblSortOrder";
            this.lblSortOrder.Size = new System.Drawing.Size(100, 16);
            this.lblSortOrder.TabIndex = 1;
            this.lblSortOrder.Text = "Sort Order:";
            // 
            // cboSortOrder
            // 
            this.cboSortOrder.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.SuggestAppend;
            this.cboSortOrder.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cboSortOrder.Location = new System.Drawing.Point(116, 268);
            this.cboSortOrder.Name = "cboSortOrder";
            this.cboSortOrder.Size = new System.Drawing.Size(256, 21);
            this.cboSortOrder.TabIndex = 1;
            // 
            // ultraTC
            // 
            this.ultraTC.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTC.Controls.Add(this.ultraTabPageControl1);
            this.ultraTC.Controls.Add(this.ultraTabPageControl2);
            this.ultraTC.Location = new System.Drawing.Point(12, 12);
            this.ultraTC.Name = "ultraTC";
            this.ultraTC.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTC.Size = new System.Drawing.Size(380, 316);
            this.ultraTC.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Office2007Ribbon;
            this.ultraTC.TabIndex = 9;
            ultraTab1.Key = "FT";
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Filters";
            ultraTab2.Key = "OP";
            ultraTab2.TabPage = this.ultraTabPageControl2;
            ultraTab2.Text = "Options";
            this.ultraTC.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
            this.ultraTC.TabStop = false;
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(378, 295);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(317, 346);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 11;
            this.cmdCancel.Text = "Cancel";
            // 
            // cmdOK
            // 
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Location = new System.Drawing.Point(233, 346);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 10;
            this.cmdOK.Text = "OK";
            // 
            // AdvFilter
            // 
            this.AdvFilter.Location = new System.Drawing.Point(4, 4);
            this.AdvFilter.Name = "AdvFilter";
            this.AdvFilter.Size = new System.Drawing.Size(372, 288);
            this.AdvFilter.TabIndex = 0;
            // 
            // frmFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(403, 375);
            this.Controls.Add(this.ultraTC);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFilter";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Activated += new System.EventHandler(this.frmFilter_Activated);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraTabPageControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboSortOrder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTC)).EndInit();
            this.ultraTC.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region "Override function"
        /// <summary>
        /// Returns whatever AdvFilter.SetFilter returns.
        /// </summary>
        public bool Init(roBase RO)
        {
            this.Text = RO.ReportTitle;

            // load report filter panel
            if (pnlReport != null) ultraTabPageControl2.Controls.Remove(pnlReport);

            // This may be null, in which case the Options tab shows only the sort-order controls.
            pnlReport = RO.OptionPanel;

            if (pnlReport != null)
            {
                ultraTabPageControl2.Controls.Add(pnlReport);
                pnlReport.Location = new System.Drawing.Point(4, 4);
                pnlReport.Name = "pnlReport";
                pnlReport.TabIndex = 0;
                // Called after the panel is added, so it fills controls that are already parented.
                pnlReport.Init(RO.Params);

            }

            // load sort order combo box
            FormHelper.StringToValueListCollection(cboSortOrder.Items, RO.SortOrderList);
            // An empty sort list hides both the label and the combo. Otherwise the first entry is
            // selected.
            lblSortOrder.Visible = (cboSortOrder.Items.Count > 0);
            cboSortOrder.Visible = (cboSortOrder.Items.Count > 0);
            if (cboSortOrder.Items.Count > 0) cboSortOrder.SelectedIndex = 0;

            // load user filters
            return (AdvFilter.SetFilter(RO.TableView.UserFilters, RO.TableView.Table, RO.TableView.FilterColumn));

         
         
        }

        /// <summary>
        /// Writes the panel's values first, then the sort index, then copies the filters.
        /// </summary>
        public void Save(roBase RO)
        {
            // update SortOrderList and save to ROH

            if (pnlReport != null) pnlReport.Save(RO.Params);

            if (cboSortOrder.Items.Count > 0)
            {
                // Stores the combo's position, not its text. For example, the second entry is
                // saved as 1.
                RO.Params.SortOrder = cboSortOrder.SelectedIndex;
            }
            else
            {
                // With no sort entries this stores 0, which is the same value as choosing the
                // first entry.
                RO.Params.SortOrder = 0;
            }

            // Copies the dialog's filters into the table view's own UserFilters collection.
            RO.TableView.UserFilters.Copy(AdvFilter.Filters);
        }

        #endregion
    }
}

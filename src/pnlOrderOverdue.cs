/*
 * Option panel for a report that shows a single work-date editor and copies that date to and from
 * report parameters. Init reads the parameter's WorkDate into the editor, and Save writes the
 * editor's value back, both through the base panel's virtual methods. frmFilter adds such a panel
 * to its Options tab, calls Init when it loads a report and calls Save when its settings are
 * stored. Both methods do nothing when the parameter object is null or of another type.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

namespace MELDADEX.POP.RP
{
    /// <summary>
    /// Summary description for pnlOrderOverdue.
    /// </summary>
    [ToolboxItem(false)]
    public class pnlOrderOverdue : MELDADEX.POP.RP.pnlReportBase
    {
        /// <summary>
        /// Set as non-nullable in InitializeComponent, because Save unboxes its Value straight to
        /// DateTime.
        /// </summary>
        private UltraDateTimeEditor datWorkDate;
        private UltraLabel lblWorkDate;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public pnlOrderOverdue()
        {
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.datWorkDate = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.lblWorkDate = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.datWorkDate)).BeginInit();
            this.SuspendLayout();
            // 
            // datWorkDate
            // 
            this.datWorkDate.Location = new System.Drawing.Point(112, 4);
            this.datWorkDate.Name = "datWorkDate";
            this.datWorkDate.Nullable = false;
            this.datWorkDate.Size = new System.Drawing.Size(100, 21);
            this.datWorkDate.TabIndex = 0;

            // 
            // lblWorkDate
            // 
            this.lblWorkDate.Location = new System.Drawing.Point(4, 6);
            this.lblWorkDate.Name = "lblWorkDate";
            this.lblWorkDate.Size = new System.Drawing.Size(100, 16);
            this.lblWorkDate.TabIndex = 1;
            this.lblWorkDate.Text = "Work Date";
            // 
            // pnlOrderOverdue
            // 
            this.Controls.Add(this.lblWorkDate);
            this.Controls.Add(this.datWorkDate);
            this.Name = "pnlOrderOverdue";
            ((System.ComponentModel.ISupportInitialize)(this.datWorkDate)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Initial panel by ROH
        /// </summary>
        /// <param name="roh">rohOrderOverdueParam</param>
        public override void Init(rohParamBase roh)
        {
            // The `as` cast yields null for a null argument or any other parameter type, so the
            // editor is left as it is.
            rohOrderOverdueParam rohOO = roh as rohOrderOverdueParam;
            if (rohOO == null) return;
            this.datWorkDate.Value = rohOO .WorkDate;
        }
        /// <summary>
        /// Save ROH from UI
        /// </summary>
        /// <param name="roh">rohOrderOverdueParam</param>
        public override void Save(rohParamBase roh)
        {
            rohOrderOverdueParam rohOO = roh as rohOrderOverdueParam;
            if (rohOO == null) return;
            // This unboxing cast throws if Value is null or not a DateTime.
            rohOO.WorkDate = (DateTime) this.datWorkDate.Value;
        }
    }
}

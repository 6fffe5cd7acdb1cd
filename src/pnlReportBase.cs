using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MELDADEX.POP.BO;

namespace MELDADEX.POP.RP
{
    /// <summary>
    /// Summary description for pnlReportBase.
    /// </summary>
    [ToolboxItem(false)]
    public class pnlReportBase : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// This is the base for report option panels. Init and Save do nothing here, so a panel
        /// with no options needs no overrides. frmFilter calls Init when it loads a report and Save
        /// when the dialog is saved.
        /// </summary>
        public pnlReportBase()
        {
            // This call is required by the Windows.Forms Designer.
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
            // 
            // pnlReportBase
            // 
            this.Name = "pnlReportBase";
            this.Size = new System.Drawing.Size(372, 260);

        }
        #endregion
        /// <summary>
        /// Initial panel by ROH
        /// </summary>
        /// <param name="roh">report parameters</param>
        public virtual void Init(rohParamBase roh){ }
        /// <summary>
        /// Save ROH from UI
        /// </summary>
        /// <param name="roh">report parameters</param>
        public virtual void Save(rohParamBase roh) { }

     
    }
}

/*
 * Shows the broker's report menu as a tree and runs the report a user double-clicks or selects
 * with Enter. The constructor builds the ReportMgt with this window, then LoadMenu fills the tree
 * once. Each report node's Name is its menu key and its Tag is its MenuTreeItem, and RunReport and
 * both tree handlers rely on this. The Output menu sets ReportMgt.Output for later runs, and the
 * File menu previews a report file picked from disk. Errors of a run go to GlobalRMS instead of
 * being thrown.
 */
using System;
using System.IO;
using System.Windows.Forms;
using MELDADEX.APP.Common;
using MELDADEX.APP.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.POP.BO;
using MELDADEX.POP.Common;
using MELDADEX.RMSPOP.BO;
using MELDADEX.RMSPOP.Common;
using MELDADEX.RMSPOP.Forms;

namespace MELDADEX.POP.RP
{
    /// <summary>
    /// The main window: the report menu as a tree, the output choice and custom report files.
    /// </summary>
    public class frmMain : Form, IMDIController
    {
        #region Fields

        private readonly ReportMgt reportMgt;
        private MenuStrip mnuMain;
        private ToolStripMenuItem mnuFile;
        private ToolStripMenuItem mnuOpenCustom;
        private ToolStripMenuItem mnuOutput;
        private ToolStripMenuItem mnuPreview;
        private ToolStripMenuItem mnuPrint;
        private ToolStripMenuItem mnuDesign;
        private TreeView tvwReports;
        private OpenFileDialog dlgOpenCustom;

        #endregion

        #region Constructors

        public frmMain(BusinessRule br)
        {
            this.InitializeComponent();
            this.Text = AppResource.STORE_OPR_MANAGER;
            // Must come before LoadMenu, which reads this manager's Broker.
            this.reportMgt = new ReportMgt(br, this);
            this.LoadMenu();
        }

        #endregion

        #region Properties

        public Form Form
        {
            get { return this; }
        }

        public ReportMgt ReportMgt
        {
            get { return this.reportMgt; }
        }

        public TreeView ReportTree
        {
            get { return this.tvwReports; }
        }

        #endregion

        #region Window Designer

        private void InitializeComponent()
        {
            this.mnuMain = new MenuStrip();
            this.mnuFile = new ToolStripMenuItem();
            this.mnuOpenCustom = new ToolStripMenuItem();
            this.mnuOutput = new ToolStripMenuItem();
            this.mnuPreview = new ToolStripMenuItem();
            this.mnuPrint = new ToolStripMenuItem();
            this.mnuDesign = new ToolStripMenuItem();
            this.tvwReports = new TreeView();
            this.dlgOpenCustom = new OpenFileDialog();
            this.mnuMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // mnuMain
            // 
            this.mnuMain.Items.AddRange(new ToolStripItem[] { this.mnuFile, this.mnuOutput });
            this.mnuMain.Name = "mnuMain";
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new ToolStripItem[] { this.mnuOpenCustom });
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Text = "&File";
            // 
            // mnuOpenCustom
            // 
            this.mnuOpenCustom.Name = "mnuOpenCustom";
            this.mnuOpenCustom.Text = "Open &custom report...";
            this.mnuOpenCustom.Click += new EventHandler(this.mnuOpenCustom_Click);
            // 
            // mnuOutput
            // 
            this.mnuOutput.DropDownItems.AddRange(new ToolStripItem[] { this.mnuPreview, this.mnuPrint, this.mnuDesign });
            this.mnuOutput.Name = "mnuOutput";
            this.mnuOutput.Text = "&Output";
            // 
            // mnuPreview
            // 
            this.mnuPreview.Checked = true;
            this.mnuPreview.Name = "mnuPreview";
            this.mnuPreview.Tag = ReportEngineOutput.Preview;
            this.mnuPreview.Text = "Pre&view";
            this.mnuPreview.Click += new EventHandler(this.mnuOutputItem_Click);
            // 
            // mnuPrint
            // 
            this.mnuPrint.Name = "mnuPrint";
            this.mnuPrint.Tag = ReportEngineOutput.Report;
            this.mnuPrint.Text = "&Print";
            this.mnuPrint.Click += new EventHandler(this.mnuOutputItem_Click);
            // 
            // mnuDesign
            // 
            this.mnuDesign.Name = "mnuDesign";
            this.mnuDesign.Tag = ReportEngineOutput.Disgin;
            this.mnuDesign.Text = "&Design";
            this.mnuDesign.Click += new EventHandler(this.mnuOutputItem_Click);
            // 
            // tvwReports
            // 
            this.tvwReports.Dock = DockStyle.Fill;
            this.tvwReports.HideSelection = false;
            this.tvwReports.Name = "tvwReports";
            this.tvwReports.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.tvwReports_NodeMouseDoubleClick);
            this.tvwReports.KeyDown += new KeyEventHandler(this.tvwReports_KeyDown);
            // 
            // dlgOpenCustom
            // 
            this.dlgOpenCustom.Filter = "Report files (*.rst)|*.rst";
            // 
            // frmMain
            // 
            this.ClientSize = new System.Drawing.Size(420, 520);
            this.Controls.Add(this.tvwReports);
            this.Controls.Add(this.mnuMain);
            this.MainMenuStrip = this.mnuMain;
            this.Name = "frmMain";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.mnuMain.ResumeLayout(false);
            this.mnuMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fills the tree from the broker's menu: roots, then their visible reports.
        /// </summary>
        private void LoadMenu()
        {
            this.tvwReports.BeginUpdate();
            this.tvwReports.Nodes.Clear();
            // Items are taken in list order, so a root must come before its reports.
            foreach (MenuTreeItem item in this.reportMgt.Broker.List())
            {
                if (!item.Visible) continue;
                if (item.Type == MenuTreeItemType.Root)
                {
                    this.tvwReports.Nodes.Add(item.Key, item.Text);
                }
                else
                {
                    // Only the root level is searched (second argument false), so a report whose
                    // parent key is not an already added root is left out of the tree.
                    TreeNode[] parents = this.tvwReports.Nodes.Find(item.ParentKey, false);
                    // Only report nodes get a Tag, and the run handlers use it to skip root nodes.
                    if (parents.Length > 0) parents[0].Nodes.Add(item.Key, item.Text).Tag = item;
                }
            }
            this.tvwReports.ExpandAll();
            this.tvwReports.EndUpdate();
        }

        /// <summary>
        /// Creates the report of the key, asks for its filters, reads its data and sends it to the
        /// chosen output.
        /// </summary>
        public void RunReport(string key)
        {
            try
            {
                roBase ro = this.reportMgt.Broker.Create(key);
                // With no report for the key there is nothing to run.
                if (ro == null) return;

                using (frmFilter filter = new frmFilter())
                {
                    // If Init returns false or the dialog is cancelled, the run ends before any
                    // data is read; Save copies the chosen filters into the report before the
                    // dialog is disposed.
                    if (!filter.Init(ro) || filter.ShowDialog(this) != DialogResult.OK) return;
                    filter.Save(ro);
                }

                bool hasData;
                // The wait cursor covers only the data read, so it is back to normal before
                // printing or the no-data message.
                using (new WaitCursor())
                {
                    hasData = ro.GetData();
                }
                if (hasData)
                    ro.PrintOut();
                else
                    MessageBox.Show(AppResource.ERR_MSG_NO_DATA + ".", AppResource.STORE_OPR_MANAGER);
            }
            catch (ValidationException ex)
            {
                // ValidationException has its own handler; any other failure goes to HandleError.
                GlobalRMS.HandleValidation(ex.Message);
            }
            catch (Exception ex)
            {
                GlobalRMS.HandleError(ex.Message);
            }
        }

        private void tvwReports_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node.Tag is MenuTreeItem) this.RunReport(e.Node.Name);
        }

        private void tvwReports_KeyDown(object sender, KeyEventArgs e)
        {
            TreeNode node = this.tvwReports.SelectedNode;
            if (e.KeyCode == Keys.Enter && node != null && node.Tag is MenuTreeItem) this.RunReport(node.Name);
        }

        private void mnuOutputItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem chosen = (ToolStripMenuItem)sender;
            // The output items act as a radio group: only the clicked one stays checked.
            foreach (ToolStripMenuItem item in this.mnuOutput.DropDownItems) item.Checked = (item == chosen);
            // Each item's Tag holds its ReportEngineOutput, set in InitializeComponent.
            this.reportMgt.Output = (ReportEngineOutput)chosen.Tag;
        }

        /// <summary>
        /// Opens a custom report file; the engine takes its path without the extension.
        /// </summary>
        private void mnuOpenCustom_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog does nothing.
            if (this.dlgOpenCustom.ShowDialog(this) != DialogResult.OK) return;
            try
            {
                string path = this.dlgOpenCustom.FileName;
                // For example, a picked reports\sales.rst becomes reports\sales.
                this.reportMgt.PreviewReport(Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path)));
            }
            catch (Exception ex)
            {
                GlobalRMS.HandleError(ex.Message);
            }
        }

        #endregion
    }
}

/*
 * Shows a file-based PerpetuumSoft report in a ReportViewer. The viewer's own toolbar is hidden,
 * and an Infragistics toolbar drives its actions instead. Callers point the report slot at a
 * template with SetPath, can pass row and column paging values through SetParameters, and then
 * show the form or call ShowDesigner. When the report manager requests parameters, the stored
 * one-based values are handed to the report, most of them shifted to zero-based. On Load, each of
 * the 23 toolbar buttons is bound, by its position, to a named viewer action.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using MELDADEX.APP.ReportViewer.Shared;
using MELDADEX.SR.Rules;

using Infragistics.Win.UltraWinToolbars;

using PerpetuumSoft.Reporting.Components;
using PerpetuumSoft.Reporting.Export.Excel;
using PerpetuumSoft.Reporting.View;

namespace MELDADEX.POP.RP
{
	public class frmReportManual : Form
	{ 
		private ReportManager reportManager1;
        private FileReportSlot fileReportSlot1;
        private ReportViewer reportViewer1;
        private ImageList imageList1;
        private UltraToolbarsManager ultraToolbarsManager1;
        private UltraToolbarsDockArea _frmReportManual_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _frmReportManual_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _frmReportManual_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _frmReportManual_Toolbars_Dock_Area_Bottom;
        /// <summary>
        /// Container that owns the report manager, report slot, image list and toolbars manager
        /// created in InitializeComponent, so Dispose releases them together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public frmReportManual()
        {
            this.InitializeComponent();
			// Runs after InitializeComponent, so this resource caption replaces the fixed caption
			// set in the designer code.
			this.Text = MELDADEX.APP.Resources.AppResource.REPORT_CAPTION;
        }

        public ReportViewer GetViewer()
        {
            return reportViewer1;
        }

        public ReportManager GetManager()
        {
            return reportManager1;
        }

        public void SetPath(string strPath)
        {
            // The viewer's Source is this slot, so the path must be set before the report is
            // rendered or designed.
            fileReportSlot1.FilePath = strPath;
        }

        public void ShowDesigner()
        {

            // Opens the report designer on the template at the slot's current FilePath.
            this.fileReportSlot1.DesignTemplate();
            
        }
        #region Parameter
        /// <summary>
        /// One-based paging values with defaults of 1; they stay at these values until
        /// SetParameters overwrites them.
        /// </summary>
        int columnCount = 1;
        int numberOfRows = 1;
        int startColumn = 1;
        int startRow = 1;

        /// <summary>
        /// Wired to GetReportParameter in InitializeComponent. Values are filled only when the
        /// report asks for exactly four parameters; with any other count the report keeps its own
        /// defaults. Example: SetParameters(5, 20, 3, 2) gives startRow 2, startColumn 1, rowLength
        /// 4, rowLimit 20. rowLimit is the only value passed without subtracting one.
        /// </summary>
        void reportManager1_GetReportParameter(object sender, GetReportParameterEventArgs e)
        {
            if (e.Parameters.Count == 4)
            {
                e.Parameters["startRow"].Value = startRow - 1;
                e.Parameters["startColumn"].Value = startColumn - 1;
                e.Parameters["rowLength"].Value = columnCount - 1;
                e.Parameters["rowLimit"].Value = numberOfRows;
            }
        }
        /// <summary>
        /// Leaves the start row and column as they are, which is either the defaults of 1 or values
        /// from an earlier four-argument call.
        /// </summary>
        public void SetParameters(int ColumnCount, int NumberOfRows)
        {
            columnCount = ColumnCount;
            numberOfRows = NumberOfRows;
        }
        /// <summary>
        /// The start row comes before the start column in this overload's parameters, but the
        /// fields are assigned in the opposite order; calling the two-argument overload first keeps
        /// the size assignments in one place.
        /// </summary>
        public void SetParameters(int ColumnCount, int NumberOfRows, int StartRow, int StartCol)
        {
            SetParameters(ColumnCount, NumberOfRows);
            startColumn = StartCol; 
            startRow = StartRow;
        }
        #endregion
        
        public ReportViewer ReportViewer
        {
            get { return reportViewer1; }
        }


        #region toolbars
        /// <summary>
        /// Tools are looked up by index in the first toolbar, so indexes 0 to 22 must match the
        /// order of NonInheritedTools in InitializeComponent. Reordering or inserting a button
        /// shifts every later binding onto the wrong action. Unbind clears any earlier binding of
        /// an action before the toolbar button is attached.
        /// </summary>
        void BindToolbarActions()
        {
            UltraToolbar toolBarMenu = ultraToolbarsManager1.Toolbars[0];
            // A cast that fails here throws InvalidCastException, so every tool at these positions
            // must stay a ButtonTool.
            ButtonTool tbPrint = (ButtonTool)toolBarMenu.Tools.GetItem(0);
            ToolStripButtonActionBind abPrint = new ToolStripButtonActionBind(tbPrint);
            ReportViewer.Actions["Print"].Unbind();
            ReportViewer.Actions["Print"].Bind(abPrint);
            //Load
            ButtonTool tbOpen = (ButtonTool)toolBarMenu.Tools.GetItem(1);
            ToolStripButtonActionBind abLoad = new ToolStripButtonActionBind(tbOpen);
            ReportViewer.Actions["Load"].Unbind();
            ReportViewer.Actions["Load"].Bind(abLoad);
            //Save
            ButtonTool tbSave = (ButtonTool)toolBarMenu.Tools.GetItem(2);
            ToolStripButtonActionBind abSave = new ToolStripButtonActionBind(tbSave);
            ReportViewer.Actions["Save"].Unbind();
            ReportViewer.Actions["Save"].Bind(abSave);
            //Export
            ButtonTool tbExport = (ButtonTool)toolBarMenu.Tools.GetItem(3);
            ToolStripButtonActionBind abExport = new ToolStripButtonActionBind(tbExport);
            ReportViewer.Actions["Export"].Unbind();
            ReportViewer.Actions["Export"].Bind(abExport);
            //Find
            ButtonTool tbFind = (ButtonTool)toolBarMenu.Tools.GetItem(4);
            ToolStripButtonActionBind abFind = new ToolStripButtonActionBind(tbFind);
            ReportViewer.Actions["Find"].Unbind();
            ReportViewer.Actions["Find"].Bind(abFind);
            //Refresh
            ButtonTool tbRefresh = (ButtonTool)toolBarMenu.Tools.GetItem(5);
            ToolStripButtonActionBind abRefresh = new ToolStripButtonActionBind(tbRefresh);
            ReportViewer.Actions["RefreshReport"].Unbind();
            ReportViewer.Actions["RefreshReport"].Bind(abRefresh);
            //Edit
            ButtonTool tbEdit = (ButtonTool)toolBarMenu.Tools.GetItem(6);
            ToolStripButtonActionBind abEdit = new ToolStripButtonActionBind(tbEdit);
            ReportViewer.Actions["EditReport"].Unbind();
            ReportViewer.Actions["EditReport"].Bind(abEdit);
            //Pan
            ButtonTool tbPan = (ButtonTool)toolBarMenu.Tools.GetItem(7);
            ToolStripButtonActionBind abPan = new ToolStripButtonActionBind(tbPan);
            ReportViewer.Actions["Pan"].Unbind();
            ReportViewer.Actions["Pan"].Bind(abPan);
            //Dynamic
            ButtonTool tbDynamic = (ButtonTool)toolBarMenu.Tools.GetItem(8);
            ToolStripButtonActionBind abDynamic = new ToolStripButtonActionBind(tbDynamic);
            ReportViewer.Actions["DynamicZoom"].Unbind();
            ReportViewer.Actions["DynamicZoom"].Bind(abDynamic);
            //ZoomIn
            ButtonTool tbZoomIn = (ButtonTool)toolBarMenu.Tools.GetItem(9);
            ToolStripButtonActionBind abZoomIn = new ToolStripButtonActionBind(tbZoomIn);
            ReportViewer.Actions["ZoomIn"].Unbind();
            ReportViewer.Actions["ZoomIn"].Bind(abZoomIn);
            //ZoomOut
            ButtonTool tbZoomOut = (ButtonTool)toolBarMenu.Tools.GetItem(10);
            ToolStripButtonActionBind abZoomOut = new ToolStripButtonActionBind(tbZoomOut);
            ReportViewer.Actions["ZoomOut"].Unbind();
            ReportViewer.Actions["ZoomOut"].Bind(abZoomOut);
            //Rectangle
            ButtonTool tbRectangle = (ButtonTool)toolBarMenu.Tools.GetItem(11);
            ToolStripButtonActionBind abRectangle = new ToolStripButtonActionBind(tbRectangle);
            ReportViewer.Actions["ZoomRectangle"].Unbind();
            ReportViewer.Actions["ZoomRectangle"].Bind(abRectangle);
            //Whole
            ButtonTool tbWhole = (ButtonTool)toolBarMenu.Tools.GetItem(12);
            ToolStripButtonActionBind abWhole = new ToolStripButtonActionBind(tbWhole);
            ReportViewer.Actions["WholePage"].Unbind();
            ReportViewer.Actions["WholePage"].Bind(abWhole);
            //Width
            ButtonTool tbWidth = (ButtonTool)toolBarMenu.Tools.GetItem(13);
            ToolStripButtonActionBind abWidth = new ToolStripButtonActionBind(tbWidth);
            ReportViewer.Actions["PageWidth"].Unbind();
            ReportViewer.Actions["PageWidth"].Bind(abWidth);
            //Actual
            ButtonTool tbActual = (ButtonTool)toolBarMenu.Tools.GetItem(14);
            ToolStripButtonActionBind abActual = new ToolStripButtonActionBind(tbActual);
            ReportViewer.Actions["ActualSize"].Unbind();
            ReportViewer.Actions["ActualSize"].Bind(abActual);
            //Single
            ButtonTool tbSingle = (ButtonTool)toolBarMenu.Tools.GetItem(15);
            ToolStripButtonActionBind abSingle = new ToolStripButtonActionBind(tbSingle);
            ReportViewer.Actions["SinglePage"].Unbind();
            ReportViewer.Actions["SinglePage"].Bind(abSingle);
            //Continue
            ButtonTool tbContinue = (ButtonTool)toolBarMenu.Tools.GetItem(16);
            ToolStripButtonActionBind abContinue = new ToolStripButtonActionBind(tbContinue);
            ReportViewer.Actions["ContinuedPage"].Unbind();
            ReportViewer.Actions["ContinuedPage"].Bind(abContinue);
            //First
            ButtonTool tbFirst = (ButtonTool)toolBarMenu.Tools.GetItem(17);
            ToolStripButtonActionBind abFirst = new ToolStripButtonActionBind(tbFirst);
            ReportViewer.Actions["FirstPage"].Unbind();
            ReportViewer.Actions["FirstPage"].Bind(abFirst);
            //Previous
            ButtonTool tbPrevious = (ButtonTool)toolBarMenu.Tools.GetItem(18);
            ToolStripButtonActionBind abPrevious = new ToolStripButtonActionBind(tbPrevious);
            ReportViewer.Actions["PrevPage"].Unbind();
            ReportViewer.Actions["PrevPage"].Bind(abPrevious);
            //Next
            ButtonTool tbNext = (ButtonTool)toolBarMenu.Tools.GetItem(19);
            ToolStripButtonActionBind abNext = new ToolStripButtonActionBind(tbNext);
            ReportViewer.Actions["NextPage"].Unbind();
            ReportViewer.Actions["NextPage"].Bind(abNext);
            //Last
            ButtonTool tbLast = (ButtonTool)toolBarMenu.Tools.GetItem(20);
            ToolStripButtonActionBind abLast = new ToolStripButtonActionBind(tbLast);
            ReportViewer.Actions["LastPage"].Unbind();
            ReportViewer.Actions["LastPage"].Bind(abLast);
            //Backwards
            ButtonTool tbBackwards = (ButtonTool)toolBarMenu.Tools.GetItem(21);
            ToolStripButtonActionBind abBackwards = new ToolStripButtonActionBind(tbBackwards);
            ReportViewer.Actions["Backwards"].Unbind();
            ReportViewer.Actions["Backwards"].Bind(abBackwards);
            //Forwards
            ButtonTool tbForwards = (ButtonTool)toolBarMenu.Tools.GetItem(22);
            ToolStripButtonActionBind abForwards = new ToolStripButtonActionBind(tbForwards);
            // The viewer action key here is "Forward", while the button variables and designer key
            // use "forwards".
            ReportViewer.Actions["Forward"].Unbind();
            ReportViewer.Actions["Forward"].Bind(abForwards);
        }												  
        #endregion

        void frmReportManual_Load(object sender, EventArgs e)
        {
            // Binding happens once per load, after InitializeComponent has built the toolbar and
            // the viewer.
            this.BindToolbarActions();
  
        }

        /// <summary>
        /// Disposing the components container releases every component registered with it;
        /// base.Dispose then tears down the form and its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// buttonTool1 to buttonTool23 are the instances placed on the toolbar. buttonTool24 to
        /// buttonTool46 are root tools with the same keys, carrying the captions and imageList1
        /// images the toolbar instances share. The viewer's ShowToolBar is false, so only the
        /// Infragistics toolbar is visible, and reportViewer1 fills the space left by the dock
        /// areas.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmReportManual));
            UltraToolbar ultraToolbar1 = new UltraToolbar("ToolBarMenu");
            ButtonTool buttonTool1 = new ButtonTool("printButton");
            ButtonTool buttonTool2 = new ButtonTool("openButton");
            ButtonTool buttonTool3 = new ButtonTool("saveButton");
            ButtonTool buttonTool4 = new ButtonTool("ExportButton");
            ButtonTool buttonTool5 = new ButtonTool("findButton");
            ButtonTool buttonTool6 = new ButtonTool("refreshButton");
            ButtonTool buttonTool7 = new ButtonTool("editButton");
            ButtonTool buttonTool8 = new ButtonTool("panButton");
            ButtonTool buttonTool9 = new ButtonTool("dynamicButton");
            ButtonTool buttonTool10 = new ButtonTool("zoomInButton");
            ButtonTool buttonTool11 = new ButtonTool("zoomOutButton");
            ButtonTool buttonTool12 = new ButtonTool("rectangleButton");
            ButtonTool buttonTool13 = new ButtonTool("wholeButton");
            ButtonTool buttonTool14 = new ButtonTool("widthButton");
            ButtonTool buttonTool15 = new ButtonTool("actualButton");
            ButtonTool buttonTool16 = new ButtonTool("singleButton");
            ButtonTool buttonTool17 = new ButtonTool("continueButton");
            ButtonTool buttonTool18 = new ButtonTool("firstButton");
            ButtonTool buttonTool19 = new ButtonTool("previousButton");
            ButtonTool buttonTool20 = new ButtonTool("nextButton");
            ButtonTool buttonTool21 = new ButtonTool("lastButton");
            ButtonTool buttonTool22 = new ButtonTool("backwardsButton");
            ButtonTool buttonTool23 = new ButtonTool("forwardsButton");
            ButtonTool buttonTool24 = new ButtonTool("printButton");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool25 = new ButtonTool("openButton");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool26 = new ButtonTool("saveButton");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool27 = new ButtonTool("ExportButton");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool28 = new ButtonTool("findButton");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool29 = new ButtonTool("refreshButton");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool30 = new ButtonTool("editButton");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool31 = new ButtonTool("panButton");
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool32 = new ButtonTool("dynamicButton");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool33 = new ButtonTool("zoomInButton");
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool34 = new ButtonTool("zoomOutButton");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool35 = new ButtonTool("rectangleButton");
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool36 = new ButtonTool("wholeButton");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool37 = new ButtonTool("widthButton");
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool38 = new ButtonTool("actualButton");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool39 = new ButtonTool("singleButton");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool40 = new ButtonTool("continueButton");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool41 = new ButtonTool("firstButton");
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool42 = new ButtonTool("previousButton");
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool43 = new ButtonTool("nextButton");
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool44 = new ButtonTool("lastButton");
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool45 = new ButtonTool("backwardsButton");
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool46 = new ButtonTool("forwardsButton");
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            this.reportManager1 = new ReportManager(this.components);
            this.fileReportSlot1 = new FileReportSlot(this.components);
            this.reportViewer1 = new ReportViewer();
            this.imageList1 = new ImageList(this.components);
            this.ultraToolbarsManager1 = new UltraToolbarsManager(this.components);
            this._frmReportManual_Toolbars_Dock_Area_Left = new UltraToolbarsDockArea();
            this._frmReportManual_Toolbars_Dock_Area_Right = new UltraToolbarsDockArea();
            this._frmReportManual_Toolbars_Dock_Area_Top = new UltraToolbarsDockArea();
            this._frmReportManual_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // reportManager1
            // 
            this.reportManager1.DataSources = new ObjectPointerCollection(new string[0], new object[0]);
            this.reportManager1.OwnerForm = this;
            this.reportManager1.Reports.AddRange(new ReportSlot[] {
            this.fileReportSlot1});
            this.reportManager1.GetReportParameter += new GetReportParameterEventHandler(this.reportManager1_GetReportParameter);
            // 
            // fileReportSlot1
            // 
            this.fileReportSlot1.FilePath = "";
            this.fileReportSlot1.ReportName = "";
            this.fileReportSlot1.ReportScriptType = typeof(PerpetuumSoft.Reporting.Rendering.ReportScriptBase);
            // 
            // reportViewer1
            // 
            this.reportViewer1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.reportViewer1.Dock = DockStyle.Fill;
            this.reportViewer1.Location = new System.Drawing.Point(0, 27);
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.PageIndex = 0;
            this.reportViewer1.ShowToolBar = false;
            this.reportViewer1.Size = new System.Drawing.Size(733, 385);
            this.reportViewer1.Source = this.fileReportSlot1;
            this.reportViewer1.SplashForm = null;
            this.reportViewer1.TabIndex = 0;
            this.reportViewer1.ViewMode = ViewMode.WholeReport;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "file0.png");
            this.imageList1.Images.SetKeyName(1, "file1.png");
            this.imageList1.Images.SetKeyName(2, "file2.png");
            this.imageList1.Images.SetKeyName(3, "file3.png");
            this.imageList1.Images.SetKeyName(4, "file4.png");
            this.imageList1.Images.SetKeyName(5, "file5.png");
            this.imageList1.Images.SetKeyName(6, "file6.png");
            this.imageList1.Images.SetKeyName(7, "file7.png");
            this.imageList1.Images.SetKeyName(8, "file8.png");
            this.imageList1.Images.SetKeyName(9, "file9.png");
            this.imageList1.Images.SetKeyName(10, "file10.png");
            this.imageList1.Images.SetKeyName(11, "file11.png");
            this.imageList1.Images.SetKeyName(12, "file12.png");
            this.imageList1.Images.SetKeyName(13, "file13.png");
            this.imageList1.Images.SetKeyName(14, "file14.png");
            this.imageList1.Images.SetKeyName(15, "file15.png");
            this.imageList1.Images.SetKeyName(16, "file16.png");
            this.imageList1.Images.SetKeyName(17, "file17.png");
            this.imageList1.Images.SetKeyName(18, "file18.png");
            this.imageList1.Images.SetKeyName(19, "file19.png");
            this.imageList1.Images.SetKeyName(20, "file20.png");
            this.imageList1.Images.SetKeyName(21, "file21.png");
            this.imageList1.Images.SetKeyName(22, "file22.png");
            this.imageList1.Images.SetKeyName(23, "file23.png");
            this.imageList1.Images.SetKeyName(24, "file24.png");
            this.imageList1.Images.SetKeyName(25, "images[5].jpg");
            this.imageList1.Images.SetKeyName(26, "filter.png");
            this.imageList1.Images.SetKeyName(27, "group.png");
            this.imageList1.Images.SetKeyName(28, "email.png");
            this.imageList1.Images.SetKeyName(29, "GRAPH07.ICO");
            this.imageList1.Images.SetKeyName(30, "otheroptions.ico");
            this.imageList1.Images.SetKeyName(31, "ei0021-48.gif");
            this.imageList1.Images.SetKeyName(32, "Email.ico");
            this.imageList1.Images.SetKeyName(33, "chart_bar.png");
            this.imageList1.Images.SetKeyName(34, "cog_edit.png");
            this.imageList1.Images.SetKeyName(35, "eps_open_largelHS.png");
            this.imageList1.Images.SetKeyName(36, "FontSchemeHS.png");
            this.imageList1.Images.SetKeyName(37, "graphhs.png");
            this.imageList1.Images.SetKeyName(38, "idr_dll.ico");
            this.imageList1.Images.SetKeyName(39, "Web_GlobalAppClass.ico");
            this.imageList1.Images.SetKeyName(40, "SaveNew.ico");
            this.imageList1.Images.SetKeyName(41, "FilterAdd.ICO");
            // 
            // ultraToolbarsManager1
            // 
            this.ultraToolbarsManager1.DesignerFlags = 1;
            this.ultraToolbarsManager1.DockWithinContainer = this;
            this.ultraToolbarsManager1.DockWithinContainerBaseType = typeof(Form);
            this.ultraToolbarsManager1.ImageListSmall = this.imageList1;
            this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            ultraToolbar1.NonInheritedTools.AddRange(new ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3,
            buttonTool4,
            buttonTool5,
            buttonTool6,
            buttonTool7,
            buttonTool8,
            buttonTool9,
            buttonTool10,
            buttonTool11,
            buttonTool12,
            buttonTool13,
            buttonTool14,
            buttonTool15,
            buttonTool16,
            buttonTool17,
            buttonTool18,
            buttonTool19,
            buttonTool20,
            buttonTool21,
            buttonTool22,
            buttonTool23});
            ultraToolbar1.Text = "ToolBarMenu";
            this.ultraToolbarsManager1.Toolbars.AddRange(new UltraToolbar[] {
            ultraToolbar1});
            appearance1.Image = "file8.png";
            buttonTool24.SharedPropsInternal.AppearancesSmall.Appearance = appearance1;
            buttonTool24.SharedPropsInternal.Caption = "Print";
            appearance2.Image = "file5.png";
            buttonTool25.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
            buttonTool25.SharedPropsInternal.Caption = "Open";
            appearance3.Image = "file10.png";
            buttonTool26.SharedPropsInternal.AppearancesSmall.Appearance = appearance3;
            buttonTool26.SharedPropsInternal.Caption = "Save";
            appearance4.Image = "file2.png";
            buttonTool27.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
            buttonTool27.SharedPropsInternal.Caption = "Export";
            appearance5.Image = "file3.png";
            buttonTool28.SharedPropsInternal.AppearancesSmall.Appearance = appearance5;
            buttonTool28.SharedPropsInternal.Caption = "Find";
            appearance6.Image = "file9.png";
            buttonTool29.SharedPropsInternal.AppearancesSmall.Appearance = appearance6;
            buttonTool29.SharedPropsInternal.Caption = "Refresh";
            appearance7.Image = "file22.png";
            buttonTool30.SharedPropsInternal.AppearancesSmall.Appearance = appearance7;
            buttonTool30.SharedPropsInternal.Caption = "Edit";
            appearance8.Image = "file7.png";
            buttonTool31.SharedPropsInternal.AppearancesSmall.Appearance = appearance8;
            buttonTool31.SharedPropsInternal.Caption = "Pan";
            appearance9.Image = "file13.png";
            buttonTool32.SharedPropsInternal.AppearancesSmall.Appearance = appearance9;
            buttonTool32.SharedPropsInternal.Caption = "Dynamic";
            appearance10.Image = "file14.png";
            buttonTool33.SharedPropsInternal.AppearancesSmall.Appearance = appearance10;
            buttonTool33.SharedPropsInternal.Caption = "ZoomIn";
            appearance11.Image = "file15.png";
            buttonTool34.SharedPropsInternal.AppearancesSmall.Appearance = appearance11;
            buttonTool34.SharedPropsInternal.Caption = "zoomOut";
            appearance12.Image = "file16.png";
            buttonTool35.SharedPropsInternal.AppearancesSmall.Appearance = appearance12;
            buttonTool35.SharedPropsInternal.Caption = "rectangle";
            appearance13.Image = "file24.png";
            buttonTool36.SharedPropsInternal.AppearancesSmall.Appearance = appearance13;
            buttonTool36.SharedPropsInternal.Caption = "whole";
            appearance14.Image = "file23.png";
            buttonTool37.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
            buttonTool37.SharedPropsInternal.Caption = "width";
            appearance15.Image = "file12.png";
            buttonTool38.SharedPropsInternal.AppearancesSmall.Appearance = appearance15;
            buttonTool38.SharedPropsInternal.Caption = "actual";
            appearance16.Image = "file6.png";
            buttonTool39.SharedPropsInternal.AppearancesSmall.Appearance = appearance16;
            buttonTool39.SharedPropsInternal.Caption = "single";
            appearance17.Image = "file21.png";
            buttonTool40.SharedPropsInternal.AppearancesSmall.Appearance = appearance17;
            buttonTool40.SharedPropsInternal.Caption = "continue";
            appearance18.Image = "file17.png";
            buttonTool41.SharedPropsInternal.AppearancesSmall.Appearance = appearance18;
            buttonTool41.SharedPropsInternal.Caption = "first";
            appearance19.Image = "file19.png";
            buttonTool42.SharedPropsInternal.AppearancesSmall.Appearance = appearance19;
            buttonTool42.SharedPropsInternal.Caption = "previous";
            appearance20.Image = "file20.png";
            buttonTool43.SharedPropsInternal.AppearancesSmall.Appearance = appearance20;
            buttonTool43.SharedPropsInternal.Caption = "next";
            appearance21.Image = "file18.png";
            buttonTool44.SharedPropsInternal.AppearancesSmall.Appearance = appearance21;
            buttonTool44.SharedPropsInternal.Caption = "last";
            appearance22.Image = "file0.png";
            buttonTool45.SharedPropsInternal.AppearancesSmall.Appearance = appearance22;
            buttonTool45.SharedPropsInternal.Caption = "backwards";
            appearance23.Image = "file4.png";
            buttonTool46.SharedPropsInternal.AppearancesSmall.Appearance = appearance23;
            buttonTool46.SharedPropsInternal.Caption = "forwards";
            this.ultraToolbarsManager1.Tools.AddRange(new ToolBase[] {
            buttonTool24,
            buttonTool25,
            buttonTool26,
            buttonTool27,
            buttonTool28,
            buttonTool29,
            buttonTool30,
            buttonTool31,
            buttonTool32,
            buttonTool33,
            buttonTool34,
            buttonTool35,
            buttonTool36,
            buttonTool37,
            buttonTool38,
            buttonTool39,
            buttonTool40,
            buttonTool41,
            buttonTool42,
            buttonTool43,
            buttonTool44,
            buttonTool45,
            buttonTool46});
            // 
            // _frmReportManual_Toolbars_Dock_Area_Left
            // 
            this._frmReportManual_Toolbars_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
            this._frmReportManual_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._frmReportManual_Toolbars_Dock_Area_Left.DockedPosition = DockedPosition.Left;
            this._frmReportManual_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmReportManual_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 27);
            this._frmReportManual_Toolbars_Dock_Area_Left.Name = "_frmReportManual_Toolbars_Dock_Area_Left";
            this._frmReportManual_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 385);
            this._frmReportManual_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _frmReportManual_Toolbars_Dock_Area_Right
            // 
            this._frmReportManual_Toolbars_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
            this._frmReportManual_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._frmReportManual_Toolbars_Dock_Area_Right.DockedPosition = DockedPosition.Right;
            this._frmReportManual_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmReportManual_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(733, 27);
            this._frmReportManual_Toolbars_Dock_Area_Right.Name = "_frmReportManual_Toolbars_Dock_Area_Right";
            this._frmReportManual_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 385);
            this._frmReportManual_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _frmReportManual_Toolbars_Dock_Area_Top
            // 
            this._frmReportManual_Toolbars_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
            this._frmReportManual_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._frmReportManual_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
            this._frmReportManual_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmReportManual_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._frmReportManual_Toolbars_Dock_Area_Top.Name = "_frmReportManual_Toolbars_Dock_Area_Top";
            this._frmReportManual_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(733, 27);
            this._frmReportManual_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _frmReportManual_Toolbars_Dock_Area_Bottom
            // 
            this._frmReportManual_Toolbars_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
            this._frmReportManual_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._frmReportManual_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
            this._frmReportManual_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmReportManual_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 412);
            this._frmReportManual_Toolbars_Dock_Area_Bottom.Name = "_frmReportManual_Toolbars_Dock_Area_Bottom";
            this._frmReportManual_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(733, 0);
            this._frmReportManual_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // frmReportManual
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(733, 412);
            this.Controls.Add(this.reportViewer1);
            this.Controls.Add(this._frmReportManual_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._frmReportManual_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._frmReportManual_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._frmReportManual_Toolbars_Dock_Area_Top);
            this.Name = "frmReportManual";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "RR Report Viewer";
            this.Load += new System.EventHandler(this.frmReportManual_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}

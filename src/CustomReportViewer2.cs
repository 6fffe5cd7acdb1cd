using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using PerpetuumSoft.Reporting.View;
using PerpetuumSoft.Reporting.Windows.Forms;
using PerpetuumSoft.Reporting.Components;

namespace MELDADEX.POP.RP { 
/// <summary>
/// A report viewer with its own toolbar. The built-in toolbar of reportViewer1 is hidden
/// (ShowToolBar false), and its actions are bound to this toolbar's buttons when the control loads.
/// </summary>
public class CustomReportViewer2 : System.Windows.Forms.UserControl 
{
    private PerpetuumSoft.Reporting.View.ReportViewer reportViewer1;
    private System.Windows.Forms.ImageList imageList1;
    private System.ComponentModel.IContainer components;
    private PerpetuumSoft.Reporting.Components.IReportSource reportSource;
    /// <summary>
    /// Set by the owner before the filter button is used. The filter button saves the chosen filter
    /// into it and reloads the report through it.
    /// </summary>
    public roBase RO;
    /// <summary>
    /// Set by SetParent and passed to RO.RefreshReport after a filter change.
    /// </summary>
    private frmReport parentForm;
    private PerpetuumSoft.Reporting.Export.Pdf.PdfExportFilter pdfExportFilter1;
    private PerpetuumSoft.Reporting.Export.Html.HtmlExportFilter htmlExportFilter1;
    private PerpetuumSoft.Reporting.Export.Excel.ExcelExportFilter excelExportFilter1;
    private PerpetuumSoft.Reporting.Export.Graph.TiffExportFilter tiffExportFilter1;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager toolbarsManager;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea LeftDockArea;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea RightDockArea;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea TopDockArea;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea BottomDockArea;
    private Infragistics.Win.UltraWinToolbars.ButtonTool rectangleButton;
    private PerpetuumSoft.Reporting.Components.ReportManager reportManager;
    private System.Data.DataSet objDs;
    private PerpetuumSoft.Reporting.Components.FileReportSlot fileReportSlot1;

    public CustomReportViewer2()
    {
        InitializeComponent();
    }

    // Form overrides dispose to clean up the component list.
	protected override void Dispose(bool disposing)
	{
		// components holds the export filters, toolbars manager, report manager and report slot.
		// Child controls are disposed by base.Dispose.
		if (disposing)
		{
			if (components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}


	/// <summary>
	/// The first toolbar's tools must keep this order (print, open, save, export, find, refresh,
	/// edit, pan, dynamic, zoom in, zoom out, rectangle, whole, width, actual, single, continue,
	/// first, previous, next, last, backwards, forwards), because BindToolbarActions binds by index
	/// 0 to 22. Toolbar tools take their caption, image and visibility from the manager tool with
	/// the same key. Image numbers are positions in imageList1.
	/// </summary>
	private void InitializeComponent()
	{
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomReportViewer2));
        PerpetuumSoft.Reporting.Export.ExtraParameters extraParameters1 = new PerpetuumSoft.Reporting.Export.ExtraParameters();
        PerpetuumSoft.Reporting.Export.ExtraParameters extraParameters2 = new PerpetuumSoft.Reporting.Export.ExtraParameters();
        PerpetuumSoft.Reporting.Export.ExtraParameters extraParameters3 = new PerpetuumSoft.Reporting.Export.ExtraParameters();
        PerpetuumSoft.Reporting.Export.ExtraParameters extraParameters4 = new PerpetuumSoft.Reporting.Export.ExtraParameters();
        Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("UltraToolbar1");
        Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool38 = new Infragistics.Win.UltraWinToolbars.ButtonTool("printButton");
        Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool39 = new Infragistics.Win.UltraWinToolbars.ButtonTool("openButton");
        Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool40 = new Infragistics.Win.UltraWinToolbars.ButtonTool("saveButton");
        Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool41 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExportButton");
        Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool42 = new Infragistics.Win.UltraWinToolbars.ButtonTool("findButton");
        Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool43 = new Infragistics.Win.UltraWinToolbars.ButtonTool("refreshButton");
        Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool44 = new Infragistics.Win.UltraWinToolbars.ButtonTool("editButton");
        Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool45 = new Infragistics.Win.UltraWinToolbars.ButtonTool("panButton");
        Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool46 = new Infragistics.Win.UltraWinToolbars.ButtonTool("dynamicButton");
        Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool47 = new Infragistics.Win.UltraWinToolbars.ButtonTool("zoomInButton");
        Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool48 = new Infragistics.Win.UltraWinToolbars.ButtonTool("zoomOutButton");
        Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool49 = new Infragistics.Win.UltraWinToolbars.ButtonTool("rectangleButton");
        Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool50 = new Infragistics.Win.UltraWinToolbars.ButtonTool("wholeButton");
        Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool51 = new Infragistics.Win.UltraWinToolbars.ButtonTool("widthButton");
        Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool52 = new Infragistics.Win.UltraWinToolbars.ButtonTool("actualButton");
        Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool53 = new Infragistics.Win.UltraWinToolbars.ButtonTool("singleButton");
        Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool54 = new Infragistics.Win.UltraWinToolbars.ButtonTool("continueButton");
        Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool55 = new Infragistics.Win.UltraWinToolbars.ButtonTool("firstButton");
        Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool56 = new Infragistics.Win.UltraWinToolbars.ButtonTool("previousButton");
        Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool57 = new Infragistics.Win.UltraWinToolbars.ButtonTool("nextButton");
        Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool58 = new Infragistics.Win.UltraWinToolbars.ButtonTool("lastButton");
        Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool59 = new Infragistics.Win.UltraWinToolbars.ButtonTool("backwardsButton");
        Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool60 = new Infragistics.Win.UltraWinToolbars.ButtonTool("forwardsButton");
        Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool61 = new Infragistics.Win.UltraWinToolbars.ButtonTool("filterButton");
        Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool62 = new Infragistics.Win.UltraWinToolbars.ButtonTool("columnsButton");
        Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool63 = new Infragistics.Win.UltraWinToolbars.ButtonTool("emailButton");
        Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("groupButton");
        Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool64 = new Infragistics.Win.UltraWinToolbars.ButtonTool("chartButton");
        Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool65 = new Infragistics.Win.UltraWinToolbars.ButtonTool("memoriseButton");
        Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool66 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ButtonTool1");



        Infragistics.Win.UltraWinToolbars.ButtonTool btnPrint = new Infragistics.Win.UltraWinToolbars.ButtonTool("printButton");
        Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();


        Infragistics.Win.UltraWinToolbars.ButtonTool btnOpen = new Infragistics.Win.UltraWinToolbars.ButtonTool("openButton");
        Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();

        Infragistics.Win.UltraWinToolbars.ButtonTool btnSave = new Infragistics.Win.UltraWinToolbars.ButtonTool("saveButton");
        Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();

        Infragistics.Win.UltraWinToolbars.ButtonTool btnExport = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExportButton");
        Infragistics.Win.Appearance appearance61 = new Infragistics.Win.Appearance();
        
        Infragistics.Win.UltraWinToolbars.ButtonTool btnFind = new Infragistics.Win.UltraWinToolbars.ButtonTool("findButton");
        Infragistics.Win.Appearance appearance62 = new Infragistics.Win.Appearance();

        Infragistics.Win.UltraWinToolbars.ButtonTool btnRefresh = new Infragistics.Win.UltraWinToolbars.ButtonTool("refreshButton");
        Infragistics.Win.Appearance appearance63 = new Infragistics.Win.Appearance();

        Infragistics.Win.UltraWinToolbars.ButtonTool btnEdit = new Infragistics.Win.UltraWinToolbars.ButtonTool("editButton");
        Infragistics.Win.Appearance appearance64 = new Infragistics.Win.Appearance();

        Infragistics.Win.UltraWinToolbars.ButtonTool btnPan = new Infragistics.Win.UltraWinToolbars.ButtonTool("panButton");
        Infragistics.Win.Appearance appearance65 = new Infragistics.Win.Appearance();

        Infragistics.Win.UltraWinToolbars.ButtonTool btnDynamic = new Infragistics.Win.UltraWinToolbars.ButtonTool("dynamicButton");
        Infragistics.Win.Appearance appearance66 = new Infragistics.Win.Appearance();
        
        Infragistics.Win.UltraWinToolbars.ButtonTool btnZoomIn = new Infragistics.Win.UltraWinToolbars.ButtonTool("zoomInButton");
        Infragistics.Win.Appearance appearance67 = new Infragistics.Win.Appearance();

        Infragistics.Win.UltraWinToolbars.ButtonTool btnZoomOut = new Infragistics.Win.UltraWinToolbars.ButtonTool("zoomOutButton");
        Infragistics.Win.Appearance appearance68 = new Infragistics.Win.Appearance();

        Infragistics.Win.UltraWinToolbars.ButtonTool btnZoomRectangle = new Infragistics.Win.UltraWinToolbars.ButtonTool("rectangleButton");
        Infragistics.Win.Appearance appearance69 = new Infragistics.Win.Appearance();

        Infragistics.Win.UltraWinToolbars.ButtonTool btnZoomWhole = new Infragistics.Win.UltraWinToolbars.ButtonTool("wholeButton");
        Infragistics.Win.Appearance appearance70 = new Infragistics.Win.Appearance();

        Infragistics.Win.UltraWinToolbars.ButtonTool btnZoomWidth = new Infragistics.Win.UltraWinToolbars.ButtonTool("widthButton");
        Infragistics.Win.Appearance appearance71 = new Infragistics.Win.Appearance();

        Infragistics.Win.UltraWinToolbars.ButtonTool btnZoomActual = new Infragistics.Win.UltraWinToolbars.ButtonTool("actualButton");
        Infragistics.Win.Appearance appearance72 = new Infragistics.Win.Appearance();

        Infragistics.Win.UltraWinToolbars.ButtonTool btnSingle = new Infragistics.Win.UltraWinToolbars.ButtonTool("singleButton");
        Infragistics.Win.Appearance appearance73 = new Infragistics.Win.Appearance();

        Infragistics.Win.UltraWinToolbars.ButtonTool btnContinue = new Infragistics.Win.UltraWinToolbars.ButtonTool("continueButton");
        Infragistics.Win.Appearance appearance74 = new Infragistics.Win.Appearance();

        Infragistics.Win.UltraWinToolbars.ButtonTool btnFirst = new Infragistics.Win.UltraWinToolbars.ButtonTool("firstButton");
        Infragistics.Win.Appearance appearance75 = new Infragistics.Win.Appearance();

        Infragistics.Win.UltraWinToolbars.ButtonTool btnPrevious = new Infragistics.Win.UltraWinToolbars.ButtonTool("previousButton");
        Infragistics.Win.Appearance appearance76 = new Infragistics.Win.Appearance();

        Infragistics.Win.UltraWinToolbars.ButtonTool btnNext = new Infragistics.Win.UltraWinToolbars.ButtonTool("nextButton");
        Infragistics.Win.Appearance appearance77 = new Infragistics.Win.Appearance();

        Infragistics.Win.UltraWinToolbars.ButtonTool btnLast = new Infragistics.Win.UltraWinToolbars.ButtonTool("lastButton");
        Infragistics.Win.Appearance appearance78 = new Infragistics.Win.Appearance();

        Infragistics.Win.UltraWinToolbars.ButtonTool btnBackwards = new Infragistics.Win.UltraWinToolbars.ButtonTool("backwardsButton");
        Infragistics.Win.Appearance appearance79 = new Infragistics.Win.Appearance();

        Infragistics.Win.UltraWinToolbars.ButtonTool btnForwards = new Infragistics.Win.UltraWinToolbars.ButtonTool("forwardsButton");
        Infragistics.Win.Appearance appearance80 = new Infragistics.Win.Appearance();

        Infragistics.Win.UltraWinToolbars.ButtonTool btnFilter = new Infragistics.Win.UltraWinToolbars.ButtonTool("filterButton");
        Infragistics.Win.Appearance appearance81 = new Infragistics.Win.Appearance();

        Infragistics.Win.UltraWinToolbars.ButtonTool btnColumns = new Infragistics.Win.UltraWinToolbars.ButtonTool("columnsButton");
        Infragistics.Win.Appearance appearance82 = new Infragistics.Win.Appearance();

        Infragistics.Win.UltraWinToolbars.ButtonTool btnMail = new Infragistics.Win.UltraWinToolbars.ButtonTool("emailButton");
        Infragistics.Win.Appearance appearance83 = new Infragistics.Win.Appearance();

        Infragistics.Win.UltraWinToolbars.ButtonTool btnChart = new Infragistics.Win.UltraWinToolbars.ButtonTool("chartButton");
        Infragistics.Win.Appearance appearance84 = new Infragistics.Win.Appearance();

        Infragistics.Win.UltraWinToolbars.ButtonTool btnMemorise = new Infragistics.Win.UltraWinToolbars.ButtonTool("memoriseButton");
        Infragistics.Win.Appearance appearance85 = new Infragistics.Win.Appearance();
        
        Infragistics.Win.UltraWinToolbars.PopupMenuTool popGrouping = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("groupButton");
        Infragistics.Win.Appearance appearance86 = new Infragistics.Win.Appearance();

        Infragistics.Win.UltraWinToolbars.ButtonTool btnNoGrouping = new Infragistics.Win.UltraWinToolbars.ButtonTool("NoGroupingButton");
        Infragistics.Win.UltraWinToolbars.ButtonTool btnGroupFirstColumns = new Infragistics.Win.UltraWinToolbars.ButtonTool("GroupFirstColumnsButton");
        Infragistics.Win.UltraWinToolbars.ButtonTool btnGroupFirst2Columns = new Infragistics.Win.UltraWinToolbars.ButtonTool("GroupFirst2ColumnsButton");
        Infragistics.Win.UltraWinToolbars.ButtonTool btnGroupFirstThreeColumns = new Infragistics.Win.UltraWinToolbars.ButtonTool("GroupFirst3ColumnsButton");

        Infragistics.Win.UltraWinToolbars.ButtonTool NoGroupingButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("NoGroupingButton");
        Infragistics.Win.UltraWinToolbars.ButtonTool GroupFirstColumnsButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("GroupFirstColumnsButton");
        Infragistics.Win.UltraWinToolbars.ButtonTool GroupFirst2ColumnsButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("GroupFirst2ColumnsButton");
        Infragistics.Win.UltraWinToolbars.ButtonTool GroupFirst3ColumnsButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("GroupFirst3ColumnsButton");
        Infragistics.Win.UltraWinToolbars.ButtonTool btnToolSubMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("ButtonTool1");
        
        this.imageList1 = new System.Windows.Forms.ImageList(this.components);
        this.reportViewer1 = new PerpetuumSoft.Reporting.View.ReportViewer();
        this.pdfExportFilter1 = new PerpetuumSoft.Reporting.Export.Pdf.PdfExportFilter(this.components);
        this.htmlExportFilter1 = new PerpetuumSoft.Reporting.Export.Html.HtmlExportFilter(this.components);
        this.excelExportFilter1 = new PerpetuumSoft.Reporting.Export.Excel.ExcelExportFilter(this.components);
        this.tiffExportFilter1 = new PerpetuumSoft.Reporting.Export.Graph.TiffExportFilter(this.components);
        this.LeftDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
        this.toolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
        this.RightDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
        this.TopDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
        this.BottomDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
        this.reportManager = new PerpetuumSoft.Reporting.Components.ReportManager(this.components);
        this.fileReportSlot1 = new PerpetuumSoft.Reporting.Components.FileReportSlot(this.components);
        this.objDs = new System.Data.DataSet();
        ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.objDs)).BeginInit();
        this.SuspendLayout();
        // 
        // imageList1
        // 
        this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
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
        // reportViewer1
        // 
        this.reportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.reportViewer1.Location = new System.Drawing.Point(0, 23);
        this.reportViewer1.Name = "reportViewer1";
        this.reportViewer1.PageIndex = 0;
        this.reportViewer1.ShowToolBar = false;
        this.reportViewer1.Size = new System.Drawing.Size(801, 305);
        this.reportViewer1.StringRegKey = "{REPORTING_REGISTRATION_KEY}";
        this.reportViewer1.TabIndex = 1;
        this.reportViewer1.ViewMode = PerpetuumSoft.Reporting.View.ViewMode.Print;
        this.reportViewer1.Load += new System.EventHandler(this.reportViewer1_Load);
        this.reportViewer1.ViewObjectClick += new PerpetuumSoft.Reporting.View.ReportViewEventHandler(this.reportViewer1_ViewObjectClick);
        // 
        // pdfExportFilter1
        // 
        this.pdfExportFilter1.EmbedFonts = true;
        this.pdfExportFilter1.EmbedPrivateCharacters = true;
        this.pdfExportFilter1.ExtraParameters = extraParameters1;
        this.pdfExportFilter1.ImageQuality = 75;
        this.pdfExportFilter1.ImageResolution = 96;
        this.pdfExportFilter1.KeepOriginalImageResolutionAndQuality = true;
        // 
        // htmlExportFilter1
        // 
        this.htmlExportFilter1.ExportMode = PerpetuumSoft.Reporting.Export.Html.ExportMode.SinglePage;
        this.htmlExportFilter1.ExtraParameters = extraParameters2;
        // 
        // excelExportFilter1
        // 
        this.excelExportFilter1.Accuracy = 10F;
        this.excelExportFilter1.ExportMode = PerpetuumSoft.Reporting.Export.Excel.ExportMode.SinglePage;
        this.excelExportFilter1.ExtraParameters = extraParameters3;
        this.excelExportFilter1.KeepAppearance = false;
        // 
        // tiffExportFilter1
        // 
        this.tiffExportFilter1.ExtraParameters = extraParameters4;
        this.tiffExportFilter1.ImageResolution = 96;
        // 
        // _CustomReportViewer_Toolbars_Dock_Area_Left
        // 
        this.LeftDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.LeftDockArea.BackColor = System.Drawing.SystemColors.Control;
        this.LeftDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
        this.LeftDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
        this.LeftDockArea.Location = new System.Drawing.Point(0, 23);
        this.LeftDockArea.Name = "_CustomReportViewer_Toolbars_Dock_Area_Left";
        this.LeftDockArea.Size = new System.Drawing.Size(0, 305);
        this.LeftDockArea.ToolbarsManager = this.toolbarsManager;
        // 
        // toolbarsManager
        // 
        this.toolbarsManager.DesignerFlags = 1;
        this.toolbarsManager.DockWithinContainer = this;
        this.toolbarsManager.ImageListSmall = this.imageList1;
        this.toolbarsManager.ShowFullMenusDelay = 500;
        ultraToolbar1.DockedColumn = 0;
        ultraToolbar1.DockedRow = 0;
        ultraToolbar1.FloatingLocation = new System.Drawing.Point(306, 238);
        ultraToolbar1.FloatingSize = new System.Drawing.Size(753, 22);
        ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
		    buttonTool38,
		    buttonTool39,
		    buttonTool40,
		    buttonTool41,
		    buttonTool42,
		    buttonTool43,
		    buttonTool44,
		    buttonTool45,
		    buttonTool46,
		    buttonTool47,
		    buttonTool48,
		    buttonTool49,
		    buttonTool50,
		    buttonTool51,
		    buttonTool52,
		    buttonTool53,
		    buttonTool54,
		    buttonTool55,
		    buttonTool56,
		    buttonTool57,
		    buttonTool58,
		    buttonTool59,
		    buttonTool60,
		    buttonTool61,
		    buttonTool62,
		    buttonTool63,
		    popupMenuTool1,
		    buttonTool64,
		    buttonTool65,
		    buttonTool66});
        ultraToolbar1.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
        ultraToolbar1.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
        ultraToolbar1.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
        ultraToolbar1.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
        ultraToolbar1.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
        ultraToolbar1.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
        ultraToolbar1.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
        ultraToolbar1.Text = "ToolBarMenu";
        this.toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
		    ultraToolbar1});

       appearance19.Image = 8;
        btnPrint.SharedProps.AppearancesSmall.Appearance = appearance19;
        btnPrint.SharedProps.Caption = "Print";

        appearance59.Image = 5;
        btnOpen.SharedProps.AppearancesSmall.Appearance = appearance59;
        btnOpen.SharedProps.Caption = "Open";

        appearance60.Image = 10;
        btnSave.SharedProps.AppearancesSmall.Appearance = appearance60;
        btnSave.SharedProps.Caption = "Save";

        appearance61.Image = 2;
        btnExport.SharedProps.AppearancesSmall.Appearance = appearance61;
        btnExport.SharedProps.Caption = "Export";

        appearance62.Image = 3;
        btnFind.SharedProps.AppearancesSmall.Appearance = appearance62;
        btnFind.SharedProps.Caption = "Find";

        appearance63.Image = 9;
        btnRefresh.SharedProps.AppearancesSmall.Appearance = appearance63;
        btnRefresh.SharedProps.Caption = "Refresh";

        appearance64.Image = 22;
        btnEdit.SharedProps.AppearancesSmall.Appearance = appearance64;
        btnEdit.SharedProps.Caption = "Edit";

        appearance65.Image = 7;
        btnPan.SharedProps.AppearancesSmall.Appearance = appearance65;
        btnPan.SharedProps.Caption = "Pan";

        appearance66.Image = 13;
        btnDynamic.SharedProps.AppearancesSmall.Appearance = appearance66;
        btnDynamic.SharedProps.Caption = "Dynamic";

        appearance67.Image = 14;
        btnZoomIn.SharedProps.AppearancesSmall.Appearance = appearance67;
        btnZoomIn.SharedProps.Caption = "zoomIn";

        appearance68.Image = 15;
        btnZoomOut.SharedProps.AppearancesSmall.Appearance = appearance68;
        btnZoomOut.SharedProps.Caption = "zoomOut";

        appearance69.Image = 16;
        btnZoomRectangle.SharedProps.AppearancesSmall.Appearance = appearance69;
        btnZoomRectangle.SharedProps.Caption = "rectangle";

        appearance70.Image = 24;
        btnZoomWhole.SharedProps.AppearancesSmall.Appearance = appearance70;
        btnZoomWhole.SharedProps.Caption = "whole";

        appearance71.Image = 23;
        btnZoomWidth.SharedProps.AppearancesSmall.Appearance = appearance71;
        btnZoomWidth.SharedProps.Caption = "width";

        appearance72.Image = 12;
        btnZoomActual.SharedProps.AppearancesSmall.Appearance = appearance72;
        btnZoomActual.SharedProps.Caption = "actual";

        appearance73.Image = 6;
        btnSingle.SharedProps.AppearancesSmall.Appearance = appearance73;
        btnSingle.SharedProps.Caption = "single";

        appearance74.Image = 21;
        btnContinue.SharedProps.AppearancesSmall.Appearance = appearance74;
        btnContinue.SharedProps.Caption = "continue";

        appearance75.Image = 17;
        btnFirst.SharedProps.AppearancesSmall.Appearance = appearance75;
        btnFirst.SharedProps.Caption = "first";

        appearance76.Image = 19;
        btnPrevious.SharedProps.AppearancesSmall.Appearance = appearance76;
        btnPrevious.SharedProps.Caption = "previous";

        appearance77.Image = 20;
        btnNext.SharedProps.AppearancesSmall.Appearance = appearance77;
        btnNext.SharedProps.Caption = "next";

        appearance78.Image = 18;
        btnLast.SharedProps.AppearancesSmall.Appearance = appearance78;
        btnLast.SharedProps.Caption = "last";

        appearance79.Image = 0;
        btnBackwards.SharedProps.AppearancesSmall.Appearance = appearance79;
        btnBackwards.SharedProps.Caption = "backwards";

        appearance80.Image = 4;
        btnForwards.SharedProps.AppearancesSmall.Appearance = appearance80;
        btnForwards.SharedProps.Caption = "forwards";

        appearance81.Image = 41;
        btnFilter.SharedProps.AppearancesSmall.Appearance = appearance81;
        btnFilter.SharedProps.Caption = "filter";

        appearance82.Image = 1;
        btnColumns.SharedProps.AppearancesSmall.Appearance = appearance82;
        btnColumns.SharedProps.Caption = "columns";
        btnColumns.SharedProps.Visible = false;

        appearance83.Image = 32;
        btnMail.SharedProps.AppearancesSmall.Appearance = appearance83;
        btnMail.SharedProps.Caption = "email";
        
        appearance84.Image = 37;
        btnChart.SharedProps.AppearancesSmall.Appearance = appearance84;
        btnChart.SharedProps.Caption = "chart";
        btnChart.SharedProps.Visible = false;
        
        appearance85.Image = 40;
        btnMemorise.SharedProps.AppearancesSmall.Appearance = appearance85;
        btnMemorise.SharedProps.Caption = "memorise";
        btnMemorise.SharedProps.Visible = false;

        appearance86.Image = 27;
        popGrouping.SharedProps.AppearancesSmall.Appearance = appearance86;
        popGrouping.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
        popGrouping.SharedProps.Visible = false;
        popGrouping.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
		    btnNoGrouping,
		    btnGroupFirstColumns,
		    btnGroupFirst2Columns,
		    btnGroupFirstThreeColumns});

        NoGroupingButton.SharedProps.Caption = "No Grouping";
        NoGroupingButton.SharedProps.Visible = false;

        GroupFirstColumnsButton.SharedProps.Caption = "Group First Columns";
        GroupFirstColumnsButton.SharedProps.Visible = false;

        GroupFirst2ColumnsButton.SharedProps.Caption = "Group First 2 Columns";
        GroupFirst2ColumnsButton.SharedProps.Visible = false;

        GroupFirst3ColumnsButton.SharedProps.Caption = "Group First 3 Columns";
        GroupFirst3ColumnsButton.SharedProps.Visible = false;

        btnToolSubMenu.SharedProps.Caption = "ButtonTool1";
        btnToolSubMenu.SharedProps.Visible = false;

        this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
		    btnPrint,
		    btnOpen,
		    btnSave,
		    btnExport,
		    btnFind,
		    btnRefresh,
		    btnEdit,
		    btnPan,
		    btnDynamic,
		    btnZoomIn,
		    btnZoomOut,
		    btnZoomRectangle,
		    btnZoomWhole,
		    btnZoomWidth,
		    btnZoomActual,
		    btnSingle,
		    btnContinue,
		    btnFirst,
		    btnPrevious,
		    btnNext,
		    btnLast,
		    btnBackwards,
		    btnForwards,
		    btnFilter,
		    btnColumns,
		    btnMail,
            btnChart,
            btnMemorise,
		    popGrouping,
		    NoGroupingButton,
		    GroupFirstColumnsButton,
		    GroupFirst2ColumnsButton,
		    GroupFirst3ColumnsButton,
		    btnToolSubMenu});
        this.toolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.toolBarMenu_Click);
        // 
        // _CustomReportViewer_Toolbars_Dock_Area_Right
        // 
        this.RightDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.RightDockArea.BackColor = System.Drawing.SystemColors.Control;
        this.RightDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
        this.RightDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
        this.RightDockArea.Location = new System.Drawing.Point(801, 23);
        this.RightDockArea.Name = "_CustomReportViewer_Toolbars_Dock_Area_Right";
        this.RightDockArea.Size = new System.Drawing.Size(0, 305);
        this.RightDockArea.ToolbarsManager = this.toolbarsManager;
        // 
        // _CustomReportViewer_Toolbars_Dock_Area_Top
        // 
        this.TopDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.TopDockArea.BackColor = System.Drawing.SystemColors.Control;
        this.TopDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
        this.TopDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
        this.TopDockArea.Location = new System.Drawing.Point(0, 0);
        this.TopDockArea.Name = "_CustomReportViewer_Toolbars_Dock_Area_Top";
        this.TopDockArea.Size = new System.Drawing.Size(801, 23);
        this.TopDockArea.ToolbarsManager = this.toolbarsManager;
        // 
        // _CustomReportViewer_Toolbars_Dock_Area_Bottom
        // 
        this.BottomDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.BottomDockArea.BackColor = System.Drawing.SystemColors.Control;
        this.BottomDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
        this.BottomDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
        this.BottomDockArea.Location = new System.Drawing.Point(0, 328);
        this.BottomDockArea.Name = "_CustomReportViewer_Toolbars_Dock_Area_Bottom";
        this.BottomDockArea.Size = new System.Drawing.Size(801, 0);
        this.BottomDockArea.ToolbarsManager = this.toolbarsManager;
        // 
        // reportManager
        // 
        this.reportManager.Reports.AddRange(new PerpetuumSoft.Reporting.Components.ReportSlot[] {
		    this.fileReportSlot1});
        this.reportManager.ReportScriptType = typeof(PerpetuumSoft.Reporting.Rendering.ReportScriptBase);
        this.reportManager.StringRegKey = "{REPORTING_REGISTRATION_KEY}";
        // 
        // fileReportSlot1
        // 
        this.fileReportSlot1.FilePath = "";
        this.fileReportSlot1.ReportName = "";
        this.fileReportSlot1.StyleSheet = null;
        // 
        // objDs
        // 
        this.objDs.DataSetName = "objDs";
        // 
        // CustomReportViewer2
        // 
        this.Controls.Add(this.reportViewer1);
        this.Controls.Add(this.LeftDockArea);
        this.Controls.Add(this.RightDockArea);
        this.Controls.Add(this.TopDockArea);
        this.Controls.Add(this.BottomDockArea);
        this.Name = "CustomReportViewer2";
        this.Size = new System.Drawing.Size(801, 328);
        ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.objDs)).EndInit();
        this.ResumeLayout(false);

    }

	/// <summary>
	/// The inner viewer. BindToolbarActions reaches its Actions through this property.
	/// </summary>
	public PerpetuumSoft.Reporting.View.ReportViewer ReportViewer
	{
		get
		{
			return reportViewer1;
		}
	}

    /// <summary>
    /// This source is the one the email button exports. It is separate from Source, and setting one
    /// does not set the other.
    /// </summary>
    public void SetReportSource(IReportSource Src)
    {
        this.reportSource = Src;
    }

    //Instance on Report Viewer
    public void SetParent(frmReport ObjR)
    {
        parentForm = ObjR;
    }

    /// <summary>
    /// Passes straight through to the inner viewer. The email button does not read it.
    /// </summary>
    public PerpetuumSoft.Reporting.Components.IReportSource Source
    {
        get
        {
            return reportViewer1.Source;
        }
        set
        {
            reportViewer1.Source = value;
        }
    }

    public void RRRefresh()
    {
        reportViewer1.RefreshReport();
    }

    /// <summary>
    /// Each Unbind drops the action's earlier bind before the toolbar bind is added. Each bind also
    /// adds its own ToolClick handler, so running this method again would add another handler per
    /// button.
    /// </summary>
    private void BindToolbarActions()
	{
        // 'as' turns a tool that is not a ButtonTool into null, which gives a bind that never
        // fires.
        MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind printBind = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind(this.toolbarsManager.Toolbars[0].Tools.GetItem(0) as ButtonTool);
        ReportViewer.Actions["Print"].Unbind();
        ReportViewer.Actions["Print"].Bind(printBind);

        MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind loadBind = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind(this.toolbarsManager.Toolbars[0].Tools.GetItem(1) as ButtonTool);
        ReportViewer.Actions["Load"].Unbind();
        ReportViewer.Actions["Load"].Bind(loadBind);

        MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind saveBind = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind(this.toolbarsManager.Toolbars[0].Tools.GetItem(2) as ButtonTool);
        ReportViewer.Actions["Save"].Unbind();
        ReportViewer.Actions["Save"].Bind(saveBind);

        MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind exportBind = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind(this.toolbarsManager.Toolbars[0].Tools.GetItem(3) as ButtonTool);
        ReportViewer.Actions["Export"].Unbind();
        ReportViewer.Actions["Export"].Bind(exportBind);

        MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind findBind = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind(this.toolbarsManager.Toolbars[0].Tools.GetItem(4) as ButtonTool);
        ReportViewer.Actions["Find"].Unbind();
        ReportViewer.Actions["Find"].Bind(findBind);

        MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind refreshBind = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind(this.toolbarsManager.Toolbars[0].Tools.GetItem(5) as ButtonTool);
        ReportViewer.Actions["RefreshReport"].Unbind();
        ReportViewer.Actions["RefreshReport"].Bind(refreshBind);

        MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind editBind = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind(this.toolbarsManager.Toolbars[0].Tools.GetItem(6) as ButtonTool);
        ReportViewer.Actions["EditReport"].Unbind();
        ReportViewer.Actions["EditReport"].Bind(editBind);

        MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind panBind = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind(this.toolbarsManager.Toolbars[0].Tools.GetItem(7) as ButtonTool);
        ReportViewer.Actions["Pan"].Unbind();
        ReportViewer.Actions["Pan"].Bind(panBind);

        MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind dynamicBind = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind(this.toolbarsManager.Toolbars[0].Tools.GetItem(8) as ButtonTool);
        ReportViewer.Actions["DynamicZoom"].Unbind();
        ReportViewer.Actions["DynamicZoom"].Bind(dynamicBind);

        MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind zoomIn = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind(this.toolbarsManager.Toolbars[0].Tools.GetItem(9) as ButtonTool);
        ReportViewer.Actions["ZoomIn"].Unbind();
        ReportViewer.Actions["ZoomIn"].Bind(zoomIn);

        MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind zoomOut = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind(this.toolbarsManager.Toolbars[0].Tools.GetItem(10) as ButtonTool);
        ReportViewer.Actions["ZoomOut"].Unbind();
        ReportViewer.Actions["ZoomOut"].Bind(zoomOut);

        MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind zoomRectangle = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind(this.toolbarsManager.Toolbars[0].Tools.GetItem(11) as ButtonTool);
        MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind zoomRectangle1 = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind(rectangleButton);
        ReportViewer.Actions["ZoomRectangle"].Unbind();
        ReportViewer.Actions["ZoomRectangle"].Bind(zoomRectangle);

        MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind wholeBind = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind(this.toolbarsManager.Toolbars[0].Tools.GetItem(12) as ButtonTool);
        ReportViewer.Actions["WholePage"].Unbind();
        ReportViewer.Actions["WholePage"].Bind(wholeBind);

        MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind widthBind = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind(this.toolbarsManager.Toolbars[0].Tools.GetItem(13) as ButtonTool);
        ReportViewer.Actions["PageWidth"].Unbind();
        ReportViewer.Actions["PageWidth"].Bind(widthBind);

        MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind actualBind = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind(this.toolbarsManager.Toolbars[0].Tools.GetItem(14) as ButtonTool);
        ReportViewer.Actions["ActualSize"].Unbind();
        ReportViewer.Actions["ActualSize"].Bind(actualBind);

        MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind singleBind = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind(this.toolbarsManager.Toolbars[0].Tools.GetItem(15) as ButtonTool);
        ReportViewer.Actions["SinglePage"].Unbind();
        ReportViewer.Actions["SinglePage"].Bind(singleBind);

        MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind continueBind = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind(this.toolbarsManager.Toolbars[0].Tools.GetItem(16) as ButtonTool);
        ReportViewer.Actions["ContinuedPage"].Unbind();
        ReportViewer.Actions["ContinuedPage"].Bind(continueBind);

        MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind firstBind = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind(this.toolbarsManager.Toolbars[0].Tools.GetItem(17) as ButtonTool);
        ReportViewer.Actions["FirstPage"].Unbind();
        ReportViewer.Actions["FirstPage"].Bind(firstBind);

        MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind previousBind = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind(this.toolbarsManager.Toolbars[0].Tools.GetItem(18) as ButtonTool);
        ReportViewer.Actions["PrevPage"].Unbind();
        ReportViewer.Actions["PrevPage"].Bind(previousBind);

        MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind nextBind = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind(this.toolbarsManager.Toolbars[0].Tools.GetItem(19) as ButtonTool);
        ReportViewer.Actions["NextPage"].Unbind();
        ReportViewer.Actions["NextPage"].Bind(nextBind);

        MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind lastBind = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind(this.toolbarsManager.Toolbars[0].Tools.GetItem(20) as ButtonTool);
        ReportViewer.Actions["LastPage"].Unbind();
        ReportViewer.Actions["LastPage"].Bind(lastBind);

        MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind backwardsBind = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind(this.toolbarsManager.Toolbars[0].Tools.GetItem(21) as ButtonTool);
        ReportViewer.Actions["Backwards"].Unbind();
        ReportViewer.Actions["Backwards"].Bind(backwardsBind);

        MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind forwardsBind = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind(this.toolbarsManager.Toolbars[0].Tools.GetItem(22) as ButtonTool);
        ReportViewer.Actions["Forward"].Unbind();
        ReportViewer.Actions["Forward"].Bind(forwardsBind);
    }

    /// <summary>
    /// The slot's FilePath and ReportName start empty here, and the DataSet starts with no tables.
    /// </summary>
    public PerpetuumSoft.Reporting.Components.ReportManager GetManager()
    {
        return this.reportManager;
    }

    public DataSet GetDataSet()
    {
        return this.objDs;
    }

    public PerpetuumSoft.Reporting.Components.FileReportSlot Getslot()
    {
        return fileReportSlot1;
    }
        
    private void reportViewer1_ViewObjectClick(object sender, PerpetuumSoft.Reporting.View.ReportViewEventArgs args)
    {
    }

    private void CustomReportViewer2_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// The binds are made on load, after InitializeComponent has filled the toolbar the indexes
    /// refer to.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        BindToolbarActions();
        this.toolbarsManager.Tools["chartButton"].SharedProps.Visible = false;
    }
    
    #region EMAIL
    private void reportViewer1_Load(object sender, EventArgs e)
    {
    }

    private void SendAlert()
    {
        PerpetuumSoft.Reporting.Export.Pdf.PdfExportFilter Objfilter = new PerpetuumSoft.Reporting.Export.Pdf.PdfExportFilter();
        // The PDF goes into the program folder, named after the document title.
        string Filename = AppDomain.CurrentDomain.BaseDirectory + reportSource.Document.Title + ".pdf";
        Objfilter.Export(reportSource.Document, Filename, false);
        if (!System.IO.File.Exists(Filename))
            return;

        // The file is deleted after sending, even when Mail.Send throws.
        try
        {
            Mail.Send("", reportSource.Document.Title, "", Filename);
        }
        finally
        {
            System.IO.File.Delete(Filename);
        }
    }
    #endregion

    public void ShowFilter(bool blnShow)
    {
        // Setting the manager tool's shared Visible shows or hides the toolbar button with the
        // same key.
        this.toolbarsManager.Tools["filterButton"].SharedProps.Visible = blnShow;
    }

    /// <summary>
    /// Only the filter and email keys are handled here. The other buttons act through the binds,
    /// which listen to the same ToolClick event.
    /// </summary>
    private void toolBarMenu_Click(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
    {
        try
        {
        switch (e.Tool.Key)
        {
                case "filterButton":
                    using (frmFilter filterForm = new frmFilter())
                    {
                        // If Init fails or the dialog is not closed with OK, the report stays as
                        // it was. Save runs only after OK.
                        if (!filterForm.Init(RO)) return;
                        if (filterForm.ShowDialog() != DialogResult.OK) return;
                        filterForm.Save(RO);
                        // If GetData returns false, the no-data message is shown and the previous
                        // report stays on screen.
                        using (new RMSPOP.Forms.WaitCursor())
                            if (RO.GetData())
                                RO.RefreshReport(parentForm);
                            else
                                System.Windows.Forms.MessageBox.Show(MELDADEX.APP.Resources.AppResource.ERR_MSG_NO_DATA + ".", MELDADEX.APP.Resources.AppResource.STORE_OPR_MANAGER);
                    }
                   break;
                case "emailButton":
                    // Uses the source given to SetReportSource, not the viewer's Source. With none
                    // set, OK shows "No report to export."
                    using (MELDADEX.APP.ReportViewer.Shared.frmMailExport ObjME = new MELDADEX.APP.ReportViewer.Shared.frmMailExport(this.reportSource))
                        ObjME.ShowDialog();
                    break;
        }
        }
        catch (Exception Ex)
        {
            // Any failure of the filter or mail steps ends here as a message box, so it does not
            // leave the click handler.
            System.Windows.Forms.MessageBox.Show(Ex.Message, MELDADEX.APP.Resources.AppResource.STORE_OPR_MANAGER);
        }
    }
}
}

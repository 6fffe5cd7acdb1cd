/*
 * Wraps a PerpetuumSoft report viewer in a user control, with the viewer's own toolbar turned off
 * and replaced by an Infragistics toolbar. When the control loads, the first 23 toolbar buttons
 * are bound by position to the viewer's named actions, so the library itself runs printing,
 * export, zoom and paging. The filter, email and edit buttons go through Toolbar_ToolClick
 * instead. That handler relies on state the host sets beforehand: RO for filter and edit, the
 * parent form for redrawing after a filter, and the source given to SetReportSource for email and
 * edit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using PerpetuumSoft.Reporting.Components;
using PerpetuumSoft.Reporting.Document;
using PerpetuumSoft.Reporting.Export;
using PerpetuumSoft.Reporting.Export.Excel;
using PerpetuumSoft.Reporting.Export.Graph;
using PerpetuumSoft.Reporting.Export.Html;
using PerpetuumSoft.Reporting.Export.Pdf;
using PerpetuumSoft.Reporting.View;
using MELDADEX.APP.Common;
using MELDADEX.APP.ReportViewer.Shared;
using MELDADEX.RMSPOP.BO;
using MELDADEX.RMSPOP.Common;
using MELDADEX.RMSPOP.DB;
using MELDADEX.RMSPOP.Forms;
using MELDADEX.SR.Rules;

namespace MELDADEX.POP.RP
{
  public class CustomReportViewer : UserControl
  {
    private PerpetuumSoft.Reporting.View.ReportViewer reportViewer;
    private ImageList imageList;
    private IContainer components;
    /// <summary>
    /// Source handed to the mail-export form and the edit handler. Only SetReportSource sets it;
    /// the Source property never does, so both must be set if the viewer and these buttons should
    /// use the same report.
    /// </summary>
    private IReportSource reportSource;
    /// <summary>
    /// Report object that the filter and edit buttons act on. The edit branch reads it directly, so
    /// it must be assigned before that button is clicked.
    /// </summary>
    public roBase RO;
    /// <summary>
    /// Form passed to RO.RefreshReport after a filter returns data; assigned through SetParent.
    /// </summary>
    private frmReport parentForm;
    /// <summary>
    /// Column set assigned through SetReportColumn.
    /// </summary>
    public ReportColumns rc;
    private PdfExportFilter pdfExportFilter;
    private HtmlExportFilter htmlExportFilter;
    private ExcelExportFilter excelExportFilter;
    private TiffExportFilter tiffExportFilter;
    private UltraToolbarsManager toolbarsManager;
    private UltraToolbarsDockArea dockAreaLeft;
    private UltraToolbarsDockArea dockAreaRight;
    private UltraToolbarsDockArea dockAreaTop;
    private UltraToolbarsDockArea dockAreaBottom;
    private ButtonTool zoomRectangleTool;

    public void SetReportSource(IReportSource Src)
    {
      this.reportSource = Src;
    }

    public CustomReportViewer()
    {
      this.InitializeComponent();
    }

    public void SetReportColumn(ReportColumns rcPassed)
    {
      this.rc = rcPassed;
    }

    /// <summary>
    /// The components container owns the image list, toolbars manager and export filters, so
    /// disposing it releases them. The viewer and dock areas are child controls and are disposed by
    /// base.Dispose.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds each toolbar entry twice under the same key. The instances added to the toolbar's
    /// NonInheritedTools fix only the order, while the matching root tools in toolbarsManager.Tools
    /// carry caption, image and visibility, which Infragistics shares with every instance of that
    /// key. Appearance Image values index into imageList; for example, filter uses 41, the last
    /// entry. The columns, chart, memorise and group tools start hidden, and the toolbar cannot be
    /// docked elsewhere, floated, hidden or customized.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      ComponentResourceManager resources = new ComponentResourceManager(typeof(CustomReportViewer));
      ExtraParameters extraParameters1 = new ExtraParameters();
      ExtraParameters extraParameters2 = new ExtraParameters();
      ExtraParameters extraParameters3 = new ExtraParameters();
      ExtraParameters extraParameters4 = new ExtraParameters();
      UltraToolbar ultraToolbar = new UltraToolbar("UltraToolbar1");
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
      ButtonTool buttonTool24 = new ButtonTool("filterButton");
      ButtonTool buttonTool25 = new ButtonTool("columnsButton");
      ButtonTool buttonTool26 = new ButtonTool("emailButton");
      PopupMenuTool popupMenuTool1 = new PopupMenuTool("groupButton");
      ButtonTool buttonTool27 = new ButtonTool("chartButton");
      ButtonTool buttonTool28 = new ButtonTool("memoriseButton");
      ButtonTool buttonTool29 = new ButtonTool("ButtonTool1");
      ButtonTool buttonTool30 = new ButtonTool("printButton");
      Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
      ButtonTool buttonTool31 = new ButtonTool("openButton");
      Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
      ButtonTool buttonTool32 = new ButtonTool("saveButton");
      Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
      ButtonTool buttonTool33 = new ButtonTool("ExportButton");
      Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
      ButtonTool buttonTool34 = new ButtonTool("findButton");
      Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
      ButtonTool buttonTool35 = new ButtonTool("refreshButton");
      Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
      ButtonTool buttonTool36 = new ButtonTool("editButton");
      Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
      ButtonTool buttonTool37 = new ButtonTool("panButton");
      Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
      ButtonTool buttonTool38 = new ButtonTool("dynamicButton");
      Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
      ButtonTool buttonTool39 = new ButtonTool("zoomInButton");
      Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
      ButtonTool buttonTool40 = new ButtonTool("zoomOutButton");
      Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
      ButtonTool buttonTool41 = new ButtonTool("rectangleButton");
      Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
      ButtonTool buttonTool42 = new ButtonTool("wholeButton");
      Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
      ButtonTool buttonTool43 = new ButtonTool("widthButton");
      Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
      ButtonTool buttonTool44 = new ButtonTool("actualButton");
      Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
      ButtonTool buttonTool45 = new ButtonTool("singleButton");
      Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
      ButtonTool buttonTool46 = new ButtonTool("continueButton");
      Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
      ButtonTool buttonTool47 = new ButtonTool("firstButton");
      Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
      ButtonTool buttonTool48 = new ButtonTool("previousButton");
      Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
      ButtonTool buttonTool49 = new ButtonTool("nextButton");
      Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
      ButtonTool buttonTool50 = new ButtonTool("lastButton");
      Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
      ButtonTool buttonTool51 = new ButtonTool("backwardsButton");
      Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
      ButtonTool buttonTool52 = new ButtonTool("forwardsButton");
      Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
      ButtonTool buttonTool53 = new ButtonTool("filterButton");
      Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
      ButtonTool buttonTool54 = new ButtonTool("columnsButton");
      Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
      ButtonTool buttonTool55 = new ButtonTool("emailButton");
      Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
      ButtonTool buttonTool56 = new ButtonTool("chartButton");
      Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
      ButtonTool buttonTool57 = new ButtonTool("memoriseButton");
      Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
      PopupMenuTool popupMenuTool2 = new PopupMenuTool("groupButton");
      Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
      ButtonTool buttonTool58 = new ButtonTool("NoGroupingButton");
      ButtonTool buttonTool59 = new ButtonTool("GroupFirstColumnsButton");
      ButtonTool buttonTool60 = new ButtonTool("GroupFirst2ColumnsButton");
      ButtonTool buttonTool61 = new ButtonTool("GroupFirst3ColumnsButton");
      ButtonTool buttonTool62 = new ButtonTool("NoGroupingButton");
      ButtonTool buttonTool63 = new ButtonTool("GroupFirstColumnsButton");
      ButtonTool buttonTool64 = new ButtonTool("GroupFirst2ColumnsButton");
      ButtonTool buttonTool65 = new ButtonTool("GroupFirst3ColumnsButton");
      ButtonTool buttonTool66 = new ButtonTool("ButtonTool1");
      this.imageList = new ImageList(this.components);
      this.reportViewer = new PerpetuumSoft.Reporting.View.ReportViewer();
      this.pdfExportFilter = new PdfExportFilter(this.components);
      this.htmlExportFilter = new HtmlExportFilter(this.components);
      this.excelExportFilter = new ExcelExportFilter(this.components);
      this.tiffExportFilter = new TiffExportFilter(this.components);
      this.dockAreaLeft = new UltraToolbarsDockArea();
      this.toolbarsManager = new UltraToolbarsManager(this.components);
      this.dockAreaRight = new UltraToolbarsDockArea();
      this.dockAreaTop = new UltraToolbarsDockArea();
      this.dockAreaBottom = new UltraToolbarsDockArea();
      ((ISupportInitialize) this.toolbarsManager).BeginInit();
      this.SuspendLayout();
      this.imageList.ImageStream = (ImageListStreamer) resources.GetObject("imageList1.ImageStream");
      this.imageList.TransparentColor = Color.Transparent;
      this.imageList.Images.SetKeyName(0, "file0.png");
      this.imageList.Images.SetKeyName(1, "file1.png");
      this.imageList.Images.SetKeyName(2, "file2.png");
      this.imageList.Images.SetKeyName(3, "file3.png");
      this.imageList.Images.SetKeyName(4, "file4.png");
      this.imageList.Images.SetKeyName(5, "file5.png");
      this.imageList.Images.SetKeyName(6, "file6.png");
      this.imageList.Images.SetKeyName(7, "file7.png");
      this.imageList.Images.SetKeyName(8, "file8.png");
      this.imageList.Images.SetKeyName(9, "file9.png");
      this.imageList.Images.SetKeyName(10, "file10.png");
      this.imageList.Images.SetKeyName(11, "file11.png");
      this.imageList.Images.SetKeyName(12, "file12.png");
      this.imageList.Images.SetKeyName(13, "file13.png");
      this.imageList.Images.SetKeyName(14, "file14.png");
      this.imageList.Images.SetKeyName(15, "file15.png");
      this.imageList.Images.SetKeyName(16, "file16.png");
      this.imageList.Images.SetKeyName(17, "file17.png");
      this.imageList.Images.SetKeyName(18, "file18.png");
      this.imageList.Images.SetKeyName(19, "file19.png");
      this.imageList.Images.SetKeyName(20, "file20.png");
      this.imageList.Images.SetKeyName(21, "file21.png");
      this.imageList.Images.SetKeyName(22, "file22.png");
      this.imageList.Images.SetKeyName(23, "file23.png");
      this.imageList.Images.SetKeyName(24, "file24.png");
      this.imageList.Images.SetKeyName(25, "images[5].jpg");
      this.imageList.Images.SetKeyName(26, "filter.png");
      this.imageList.Images.SetKeyName(27, "group.png");
      this.imageList.Images.SetKeyName(28, "email.png");
      this.imageList.Images.SetKeyName(29, "GRAPH07.ICO");
      this.imageList.Images.SetKeyName(30, "otheroptions.ico");
      this.imageList.Images.SetKeyName(31, "ei0021-48.gif");
      this.imageList.Images.SetKeyName(32, "Email.ico");
      this.imageList.Images.SetKeyName(33, "chart_bar.png");
      this.imageList.Images.SetKeyName(34, "cog_edit.png");
      this.imageList.Images.SetKeyName(35, "eps_open_largelHS.png");
      this.imageList.Images.SetKeyName(36, "FontSchemeHS.png");
      this.imageList.Images.SetKeyName(37, "graphhs.png");
      this.imageList.Images.SetKeyName(38, "idr_dll.ico");
      this.imageList.Images.SetKeyName(39, "Web_GlobalAppClass.ico");
      this.imageList.Images.SetKeyName(40, "SaveNew.ico");
      this.imageList.Images.SetKeyName(41, "FilterAdd.ICO");
      this.reportViewer.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      this.reportViewer.Dock = DockStyle.Fill;
      this.reportViewer.Location = new Point(0, 27);
      this.reportViewer.Name = "reportViewer1";
      this.reportViewer.PageIndex = 0;
      this.reportViewer.ShowToolBar = false;
      this.reportViewer.Size = new Size(801, 301);
      this.reportViewer.SplashForm = null;
      this.reportViewer.TabIndex = 1;
      this.reportViewer.ViewMode = PerpetuumSoft.Reporting.View.ViewMode.ContinuousPage;
      this.reportViewer.ViewObjectClick += new ReportViewEventHandler(this.OnReportViewer_ViewObjectClick);
      this.reportViewer.Load += new EventHandler(this.ReportViewer_Load);
      this.pdfExportFilter.ChangePermissionsPassword = null;
      this.pdfExportFilter.Compress = true;
      this.pdfExportFilter.ExtraParameters = extraParameters1;
      this.pdfExportFilter.ImageQuality = 75;
      this.pdfExportFilter.UserPassword = null;
      this.htmlExportFilter.ExtraParameters = extraParameters2;
      this.excelExportFilter.ExtraParameters = extraParameters3;
      this.excelExportFilter.WithoutPageBreaks = false;
      this.tiffExportFilter.ExtraParameters = extraParameters4;
      this.dockAreaLeft.AccessibleRole = AccessibleRole.Grouping;
      this.dockAreaLeft.BackColor = SystemColors.Control;
      this.dockAreaLeft.DockedPosition = DockedPosition.Left;
      this.dockAreaLeft.ForeColor = SystemColors.ControlText;
      this.dockAreaLeft.Location = new Point(0, 27);
      this.dockAreaLeft.Name = "_CustomReportViewer_Toolbars_Dock_Area_Left";
      this.dockAreaLeft.Size = new Size(0, 301);
      this.dockAreaLeft.ToolbarsManager = this.toolbarsManager;
      this.toolbarsManager.DesignerFlags = 1;
      this.toolbarsManager.DockWithinContainer = this;
      this.toolbarsManager.ImageListSmall = this.imageList;
      this.toolbarsManager.ShowFullMenusDelay = 500;
      ultraToolbar.DockedColumn = 0;
      ultraToolbar.DockedRow = 0;
      ultraToolbar.FloatingLocation = new Point(306, 238);
      ultraToolbar.FloatingSize = new Size(753, 22);
      ultraToolbar.NonInheritedTools.AddRange(new ToolBase[30]
      {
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
        buttonTool23,
        buttonTool24,
        buttonTool25,
        buttonTool26,
        popupMenuTool1,
        buttonTool27,
        buttonTool28,
        buttonTool29
      });
      ultraToolbar.Settings.AllowCustomize = DefaultableBoolean.False;
      ultraToolbar.Settings.AllowDockBottom = DefaultableBoolean.False;
      ultraToolbar.Settings.AllowDockLeft = DefaultableBoolean.False;
      ultraToolbar.Settings.AllowDockRight = DefaultableBoolean.False;
      ultraToolbar.Settings.AllowDockTop = DefaultableBoolean.False;
      ultraToolbar.Settings.AllowFloating = DefaultableBoolean.False;
      ultraToolbar.Settings.AllowHiding = DefaultableBoolean.False;
      ultraToolbar.Text = "ToolBarMenu";
      this.toolbarsManager.Toolbars.AddRange(new UltraToolbar[1]
      {
        ultraToolbar
      });
      appearance1.Image = 8;
      buttonTool30.SharedPropsInternal.AppearancesSmall.Appearance = appearance1;
      buttonTool30.SharedPropsInternal.Caption = "Print";
      appearance2.Image = 5;
      buttonTool31.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
      buttonTool31.SharedPropsInternal.Caption = "Open";
      appearance3.Image = 10;
      buttonTool32.SharedPropsInternal.AppearancesSmall.Appearance = appearance3;
      buttonTool32.SharedPropsInternal.Caption = "Save";
      appearance4.Image = 2;
      buttonTool33.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
      buttonTool33.SharedPropsInternal.Caption = "Export";
      appearance5.Image = 3;
      buttonTool34.SharedPropsInternal.AppearancesSmall.Appearance = appearance5;
      buttonTool34.SharedPropsInternal.Caption = "Find";
      appearance6.Image = 9;
      buttonTool35.SharedPropsInternal.AppearancesSmall.Appearance = appearance6;
      buttonTool35.SharedPropsInternal.Caption = "Refresh";
      appearance7.Image = 22;
      buttonTool36.SharedPropsInternal.AppearancesSmall.Appearance = appearance7;
      buttonTool36.SharedPropsInternal.Caption = "Edit";
      appearance8.Image = 7;
      buttonTool37.SharedPropsInternal.AppearancesSmall.Appearance = appearance8;
      buttonTool37.SharedPropsInternal.Caption = "Pan";
      appearance9.Image = 13;
      buttonTool38.SharedPropsInternal.AppearancesSmall.Appearance = appearance9;
      buttonTool38.SharedPropsInternal.Caption = "Dynamic";
      appearance10.Image = 14;
      buttonTool39.SharedPropsInternal.AppearancesSmall.Appearance = appearance10;
      buttonTool39.SharedPropsInternal.Caption = "zoomIn";
      appearance11.Image = 15;
      buttonTool40.SharedPropsInternal.AppearancesSmall.Appearance = appearance11;
      buttonTool40.SharedPropsInternal.Caption = "zoomOut";
      appearance12.Image = 16;
      buttonTool41.SharedPropsInternal.AppearancesSmall.Appearance = appearance12;
      buttonTool41.SharedPropsInternal.Caption = "rectangle";
      appearance13.Image = 24;
      buttonTool42.SharedPropsInternal.AppearancesSmall.Appearance = appearance13;
      buttonTool42.SharedPropsInternal.Caption = "whole";
      appearance14.Image = 23;
      buttonTool43.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
      buttonTool43.SharedPropsInternal.Caption = "width";
      appearance15.Image = 12;
      buttonTool44.SharedPropsInternal.AppearancesSmall.Appearance = appearance15;
      buttonTool44.SharedPropsInternal.Caption = "actual";
      appearance16.Image = 6;
      buttonTool45.SharedPropsInternal.AppearancesSmall.Appearance = appearance16;
      buttonTool45.SharedPropsInternal.Caption = "single";
      appearance17.Image = 21;
      buttonTool46.SharedPropsInternal.AppearancesSmall.Appearance = appearance17;
      buttonTool46.SharedPropsInternal.Caption = "continue";
      appearance18.Image = 17;
      buttonTool47.SharedPropsInternal.AppearancesSmall.Appearance = appearance18;
      buttonTool47.SharedPropsInternal.Caption = "first";
      appearance19.Image = 19;
      buttonTool48.SharedPropsInternal.AppearancesSmall.Appearance = appearance19;
      buttonTool48.SharedPropsInternal.Caption = "previous";
      appearance20.Image = 20;
      buttonTool49.SharedPropsInternal.AppearancesSmall.Appearance = appearance20;
      buttonTool49.SharedPropsInternal.Caption = "next";
      appearance21.Image = 18;
      buttonTool50.SharedPropsInternal.AppearancesSmall.Appearance = appearance21;
      buttonTool50.SharedPropsInternal.Caption = "last";
      appearance22.Image = 0;
      buttonTool51.SharedPropsInternal.AppearancesSmall.Appearance = appearance22;
      buttonTool51.SharedPropsInternal.Caption = "backwards";
      appearance23.Image = 4;
      buttonTool52.SharedPropsInternal.AppearancesSmall.Appearance = appearance23;
      buttonTool52.SharedPropsInternal.Caption = "forwards";
      appearance24.Image = 41;
      buttonTool53.SharedPropsInternal.AppearancesSmall.Appearance = appearance24;
      buttonTool53.SharedPropsInternal.Caption = "filter";
      appearance25.Image = 1;
      buttonTool54.SharedPropsInternal.AppearancesSmall.Appearance = appearance25;
      buttonTool54.SharedPropsInternal.Caption = "columns";
      buttonTool54.SharedPropsInternal.Visible = false;
      appearance26.Image = 32;
      buttonTool55.SharedPropsInternal.AppearancesSmall.Appearance = appearance26;
      buttonTool55.SharedPropsInternal.Caption = "email";
      appearance27.Image = 37;
      buttonTool56.SharedPropsInternal.AppearancesSmall.Appearance = appearance27;
      buttonTool56.SharedPropsInternal.Caption = "chart";
      buttonTool56.SharedPropsInternal.Visible = false;
      appearance28.Image = 40;
      buttonTool57.SharedPropsInternal.AppearancesSmall.Appearance = appearance28;
      buttonTool57.SharedPropsInternal.Caption = "memorise";
      buttonTool57.SharedPropsInternal.Visible = false;
      appearance29.Image = 27;
      popupMenuTool2.SharedPropsInternal.AppearancesSmall.Appearance = appearance29;
      popupMenuTool2.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageOnlyOnToolbars;
      popupMenuTool2.SharedPropsInternal.Visible = false;
      popupMenuTool2.Tools.AddRange(new ToolBase[4]
      {
        buttonTool58,
        buttonTool59,
        buttonTool60,
        buttonTool61
      });
      buttonTool62.SharedPropsInternal.Caption = "No Grouping";
      buttonTool62.SharedPropsInternal.Visible = false;
      buttonTool63.SharedPropsInternal.Caption = "Group First Columns";
      buttonTool63.SharedPropsInternal.Visible = false;
      buttonTool64.SharedPropsInternal.Caption = "Group First 2 Columns";
      buttonTool64.SharedPropsInternal.Visible = false;
      buttonTool65.SharedPropsInternal.Caption = "Group First 3 Columns";
      buttonTool65.SharedPropsInternal.Visible = false;
      buttonTool66.SharedPropsInternal.Caption = "ButtonTool1";
      buttonTool66.SharedPropsInternal.Visible = false;
      this.toolbarsManager.Tools.AddRange(new ToolBase[34]
      {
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
        popupMenuTool2,
        buttonTool62,
        buttonTool63,
        buttonTool64,
        buttonTool65,
        buttonTool66
      });
      this.toolbarsManager.ToolClick += new ToolClickEventHandler(this.Toolbar_ToolClick);
      this.dockAreaRight.AccessibleRole = AccessibleRole.Grouping;
      this.dockAreaRight.BackColor = SystemColors.Control;
      this.dockAreaRight.DockedPosition = DockedPosition.Right;
      this.dockAreaRight.ForeColor = SystemColors.ControlText;
      this.dockAreaRight.Location = new Point(801, 27);
      this.dockAreaRight.Name = "_CustomReportViewer_Toolbars_Dock_Area_Right";
      this.dockAreaRight.Size = new Size(0, 301);
      this.dockAreaRight.ToolbarsManager = this.toolbarsManager;
      this.dockAreaTop.AccessibleRole = AccessibleRole.Grouping;
      this.dockAreaTop.BackColor = SystemColors.Control;
      this.dockAreaTop.DockedPosition = DockedPosition.Top;
      this.dockAreaTop.ForeColor = SystemColors.ControlText;
      this.dockAreaTop.Location = new Point(0, 0);
      this.dockAreaTop.Name = "_CustomReportViewer_Toolbars_Dock_Area_Top";
      this.dockAreaTop.Size = new Size(801, 27);
      this.dockAreaTop.ToolbarsManager = this.toolbarsManager;
      this.dockAreaBottom.AccessibleRole = AccessibleRole.Grouping;
      this.dockAreaBottom.BackColor = SystemColors.Control;
      this.dockAreaBottom.DockedPosition = DockedPosition.Bottom;
      this.dockAreaBottom.ForeColor = SystemColors.ControlText;
      this.dockAreaBottom.Location = new Point(0, 328);
      this.dockAreaBottom.Name = "_CustomReportViewer_Toolbars_Dock_Area_Bottom";
      this.dockAreaBottom.Size = new Size(801, 0);
      this.dockAreaBottom.ToolbarsManager = this.toolbarsManager;
      this.Controls.Add(this.reportViewer);
      this.Controls.Add(this.dockAreaLeft);
      this.Controls.Add(this.dockAreaRight);
      this.Controls.Add(this.dockAreaBottom);
      this.Controls.Add(this.dockAreaTop);
      this.Name = "CustomReportViewer";
      this.Size = new Size(801, 328);
      ((ISupportInitialize) this.toolbarsManager).EndInit();
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Exposes the inner viewer so callers, and BindToolbarActions, reach its Actions collection
    /// and settings.
    /// </summary>
    public PerpetuumSoft.Reporting.View.ReportViewer ReportViewer
    {
      get
      {
        return this.reportViewer;
      }
    }

    public void SetParent(frmReport ObjR)
    {
      this.parentForm = ObjR;
    }

    /// <summary>
    /// Sets SharedProps, so the toolbar instance and the root tool both follow. The filter button
    /// starts visible.
    /// </summary>
    public void ShowFilter(bool blnShow)
    {
      this.toolbarsManager.Tools["filterButton"].SharedProps.Visible = blnShow;
    }

    /// <summary>
    /// Reads and writes the viewer's own Source, not the reportSource field used by email and edit.
    /// </summary>
    public IReportSource Source
    {
      get
      {
        return this.reportViewer.Source;
      }
      set
      {
        this.reportViewer.Source = value;
      }
    }

    /// <summary>
    /// Asks the viewer to rebuild the report from its current Source.
    /// </summary>
    public void RRRefresh()
    {
      this.reportViewer.RefreshReport();
    }

    /// <summary>
    /// Binds buttons by index, because GetItem(n) follows the order of NonInheritedTools in
    /// InitializeComponent: item 0 is print and item 22 is forwards. Inserting or reordering a tool
    /// there shifts every binding after it. Each action is unbound before it is bound, so any
    /// earlier target is released first. Items from 23 on (filter, columns, email, group, chart,
    /// memorise) get no action here.
    /// </summary>
    private void BindToolbarActions()
    {
      UltraToolbar ultraToolbar = this.toolbarsManager.Toolbars[0];
      MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind buttonActionBind1 = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind((ButtonTool) ultraToolbar.Tools.GetItem(0));
      this.ReportViewer.Actions["Print"].Unbind();
      this.ReportViewer.Actions["Print"].Bind(buttonActionBind1);
      MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind buttonActionBind2 = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind((ButtonTool) ultraToolbar.Tools.GetItem(1));
      this.ReportViewer.Actions["Load"].Unbind();
      this.ReportViewer.Actions["Load"].Bind(buttonActionBind2);
      MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind buttonActionBind3 = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind((ButtonTool) ultraToolbar.Tools.GetItem(2));
      this.ReportViewer.Actions["Save"].Unbind();
      this.ReportViewer.Actions["Save"].Bind(buttonActionBind3);
      MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind buttonActionBind4 = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind((ButtonTool) ultraToolbar.Tools.GetItem(3));
      this.ReportViewer.Actions["Export"].Unbind();
      this.ReportViewer.Actions["Export"].Bind(buttonActionBind4);
      MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind buttonActionBind5 = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind((ButtonTool) ultraToolbar.Tools.GetItem(4));
      this.ReportViewer.Actions["Find"].Unbind();
      this.ReportViewer.Actions["Find"].Bind(buttonActionBind5);
      MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind buttonActionBind6 = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind((ButtonTool) ultraToolbar.Tools.GetItem(5));
      this.ReportViewer.Actions["RefreshReport"].Unbind();
      this.ReportViewer.Actions["RefreshReport"].Bind(buttonActionBind6);
      MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind buttonActionBind7 = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind((ButtonTool) ultraToolbar.Tools.GetItem(6));
      this.ReportViewer.Actions["EditReport"].Unbind();
      this.ReportViewer.Actions["EditReport"].Bind(buttonActionBind7);
      MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind buttonActionBind8 = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind((ButtonTool) ultraToolbar.Tools.GetItem(7));
      this.ReportViewer.Actions["Pan"].Unbind();
      this.ReportViewer.Actions["Pan"].Bind(buttonActionBind8);
      MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind buttonActionBind9 = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind((ButtonTool) ultraToolbar.Tools.GetItem(8));
      this.ReportViewer.Actions["DynamicZoom"].Unbind();
      this.ReportViewer.Actions["DynamicZoom"].Bind(buttonActionBind9);
      MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind buttonActionBind10 = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind((ButtonTool) ultraToolbar.Tools.GetItem(9));
      this.ReportViewer.Actions["ZoomIn"].Unbind();
      this.ReportViewer.Actions["ZoomIn"].Bind(buttonActionBind10);
      MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind buttonActionBind11 = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind((ButtonTool) ultraToolbar.Tools.GetItem(10));
      this.ReportViewer.Actions["ZoomOut"].Unbind();
      this.ReportViewer.Actions["ZoomOut"].Bind(buttonActionBind11);
      MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind buttonActionBind12 = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind((ButtonTool) ultraToolbar.Tools.GetItem(11));
      new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind(this.zoomRectangleTool);
      this.ReportViewer.Actions["ZoomRectangle"].Unbind();
      this.ReportViewer.Actions["ZoomRectangle"].Bind(buttonActionBind12);
      MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind buttonActionBind13 = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind((ButtonTool) ultraToolbar.Tools.GetItem(12));
      this.ReportViewer.Actions["WholePage"].Unbind();
      this.ReportViewer.Actions["WholePage"].Bind(buttonActionBind13);
      MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind buttonActionBind14 = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind((ButtonTool) ultraToolbar.Tools.GetItem(13));
      this.ReportViewer.Actions["PageWidth"].Unbind();
      this.ReportViewer.Actions["PageWidth"].Bind(buttonActionBind14);
      MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind buttonActionBind15 = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind((ButtonTool) ultraToolbar.Tools.GetItem(14));
      this.ReportViewer.Actions["ActualSize"].Unbind();
      this.ReportViewer.Actions["ActualSize"].Bind(buttonActionBind15);
      MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind buttonActionBind16 = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind((ButtonTool) ultraToolbar.Tools.GetItem(15));
      this.ReportViewer.Actions["SinglePage"].Unbind();
      this.ReportViewer.Actions["SinglePage"].Bind(buttonActionBind16);
      MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind buttonActionBind17 = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind((ButtonTool) ultraToolbar.Tools.GetItem(16));
      this.ReportViewer.Actions["ContinuedPage"].Unbind();
      this.ReportViewer.Actions["ContinuedPage"].Bind(buttonActionBind17);
      MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind buttonActionBind18 = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind((ButtonTool) ultraToolbar.Tools.GetItem(17));
      this.ReportViewer.Actions["FirstPage"].Unbind();
      this.ReportViewer.Actions["FirstPage"].Bind(buttonActionBind18);
      MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind buttonActionBind19 = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind((ButtonTool) ultraToolbar.Tools.GetItem(18));
      this.ReportViewer.Actions["PrevPage"].Unbind();
      this.ReportViewer.Actions["PrevPage"].Bind(buttonActionBind19);
      MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind buttonActionBind20 = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind((ButtonTool) ultraToolbar.Tools.GetItem(19));
      this.ReportViewer.Actions["NextPage"].Unbind();
      this.ReportViewer.Actions["NextPage"].Bind(buttonActionBind20);
      MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind buttonActionBind21 = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind((ButtonTool) ultraToolbar.Tools.GetItem(20));
      this.ReportViewer.Actions["LastPage"].Unbind();
      this.ReportViewer.Actions["LastPage"].Bind(buttonActionBind21);
      MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind buttonActionBind22 = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind((ButtonTool) ultraToolbar.Tools.GetItem(21));
      this.ReportViewer.Actions["Backwards"].Unbind();
      this.ReportViewer.Actions["Backwards"].Bind(buttonActionBind22);
      MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind buttonActionBind23 = new MELDADEX.APP.ReportViewer.Shared.ToolStripButtonActionBind((ButtonTool) ultraToolbar.Tools.GetItem(22));
      this.ReportViewer.Actions["Forward"].Unbind();
      this.ReportViewer.Actions["Forward"].Bind(buttonActionBind23);
      // Passes null as the viewer's context menu once all bindings are made.
      this.reportViewer.SetContextMenu((ContextMenu) null);
    }

    private void OnReportViewer_ViewObjectClick(object sender, ReportViewEventArgs e)
    {
    }

    /// <summary>
    /// Binding runs here, after base.OnLoad, rather than in the constructor. chartButton is set
    /// hidden again each time the control loads.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      this.BindToolbarActions();
      this.toolbarsManager.Tools["chartButton"].SharedProps.Visible = false;
    }

    private void ReportViewer_Load(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Dispatches on the tool key. Every key other than the three below does nothing here, which
    /// leaves bound buttons to their viewer actions.
    /// </summary>
    private void Toolbar_ToolClick(object sender, ToolClickEventArgs e)
    {
      switch (e.Tool.Key)
      {
        case "filterButton":
          using (frmFilter filterForm = new frmFilter())
          {
            // If Init returns false or the dialog is not accepted, nothing is saved and the report
            // stays as it is; the using block still disposes the form.
            if (!filterForm.Init(this.RO) || filterForm.ShowDialog() != DialogResult.OK)
              break;
            // Filter choices are written into RO before GetData, so the fetch uses them.
            filterForm.Save(this.RO);
            using (new WaitCursor())
            {
              // GetData runs under a wait cursor. The report is redrawn in parentForm only when
              // GetData returns true; otherwise the user sees a no-data message and the current
              // view stays.
              if (RO.GetData())
                RO.RefreshReport(parentForm);
              else
                MessageBox.Show(MELDADEX.APP.Resources.AppResource.ERR_MSG_NO_DATA + ".", MELDADEX.APP.Resources.AppResource.STORE_OPR_MANAGER);
            }
            break;
          }
        case "emailButton":
          try
          {
            using (frmMailExport frmMailExport = new frmMailExport(this.reportSource))
            {
              // Cancelling the mail dialog raises nothing.
              if (frmMailExport.ShowDialog() != DialogResult.OK)
                break;
              ToolButtonEventArgs toolButtonArgs = new ToolButtonEventArgs()
              {
                Sender = "email",
                Params = frmMailExport.ExportFileName
              };
              // The file name chosen in the dialog travels in Params with Sender "email"; whatever
              // handles the session event does the sending.
              GateWay.Session.RaiseEventToolButtonClicked(toolButtonArgs);
            }
            break;
          }
          catch (ValidationException ex)
          {
            // Validation failures go to HandleValidation. This catch must stay ahead of the
            // general Exception catch, which handles every other failure through HandleError.
            GlobalRMS.HandleValidation(ex.Message);
            break;
          }
          catch (Exception ex)
          {
            GlobalRMS.HandleError(ex.Message);
            break;
          }
        case "editButton":
          // The edit button does nothing until RO has a handler. The handler receives the stored
          // reportSource, not the viewer's Source.
          if (this.RO.onToolClickHandler == null)
            break;
          this.RO.onToolClickHandler(this.reportSource);
          break;
      }
    }
  }
}

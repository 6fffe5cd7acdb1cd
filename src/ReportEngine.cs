/*
 * Resolves a report template path, binds data to a shared PerpetuumSoft ReportManager, and then
 * prints, previews, opens in the designer, exports to PDF or mails the rendered report. Most entry
 * points pick the template from the business rule's order type and configured HQ paths. When that
 * gives nothing, they fall back to the PopReports folder. The ReportManager's data-source
 * collection and the two report slots are shared by every call, so each entry point rebinds the
 * data before rendering. On failure, each of those entry points clears the data sources and
 * rethrows. PreviewReport works differently: it loads a custom template, pulls its SQL query,
 * tests it against the database, restores saved filters and lets the user edit them before
 * fetching data and showing the viewer.
 */
#region	 Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Linq;

using PerpetuumSoft.Reporting.Components;
using PerpetuumSoft.Reporting.Data;
using PerpetuumSoft.Reporting.DOM;
using PerpetuumSoft.Reporting.Export;
using PerpetuumSoft.Reporting.Export.Csv;
using PerpetuumSoft.Reporting.Export.Excel;
using PerpetuumSoft.Reporting.Export.ExcelXml;
using PerpetuumSoft.Reporting.Export.Html;
using PerpetuumSoft.Reporting.Export.Pdf;
using PerpetuumSoft.Reporting.Export.Rtf;
using PerpetuumSoft.Reporting.Rendering;

using MELDADEX.POP.DB;
using MELDADEX.POP.BO;
using MELDADEX.POP.RP.Object.Custom;
using MELDADEX.RMSPOP.BO;
using MELDADEX.RMSPOP.DB;
using MELDADEX.RMSPOP.Common;
using MELDADEX.APP.Common;
using MELDADEX.RMSPOP.Forms;
using MELDADEX.APP.Core.Shared;
using MELDADEX.APP.Resources;

using MELDADEX.RV;

#endregion

namespace MELDADEX.POP.RP
{
	/// <summary>
	/// A designer-hosted component, so its child components are created in InitializeComponent and
	/// released through the components container in Dispose.
	/// </summary>
	public class ReportEngine : System.ComponentModel.Component
	{
        #region Attributes

		internal bool blnCustomReport = false;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Form _parentForm;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ReportMgt _rmMgt;
        #endregion

        #region	 Public Components

        public Form ParentForm
        {
            get { return _parentForm; }
            set { _parentForm = value; }
        }

		public ReportMgt ReportMgt
		{
			get { return _rmMgt; }
			set { _rmMgt = value; }
		}

		/// <summary>
		/// Set by ReportMgt while it prints through this engine.
		/// </summary>
		public bool IsBusy { get; set; }

		#endregion

        #region	 Components

		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Shared manager that holds both report slots and the single data-source collection. Every
        /// render reads from this collection.
        /// </summary>
        private PerpetuumSoft.Reporting.Components.ReportManager _reportManager;
        private PerpetuumSoft.Reporting.Export.Pdf.PdfExportFilter _pdfExportFilter;
        private PerpetuumSoft.Reporting.Export.Rtf.RtfExportFilter _rtfExportFilter;
        private PerpetuumSoft.Reporting.Export.Html.HtmlExportFilter _htmlExportFilter;
        private PerpetuumSoft.Reporting.Export.ExcelXml.ExcelXmlExportFilter _excelXmlExportFilter;
        private PerpetuumSoft.Reporting.Export.Excel.ExcelExportFilter _excelExportFilter;
        private PerpetuumSoft.Reporting.Export.Csv.CsvExportFilter _csvExportFilter;
        private System.Windows.Forms.PrintDialog _printDialog;
        /// <summary>
        /// Slot used for templates rendered straight from a file path. Print, Preview, Design,
        /// GetFile and the non-custom preview paths all reuse it.
        /// </summary>
        private PerpetuumSoft.Reporting.Components.FileReportSlot _fileReportSlot;
        /// <summary>
        /// Slot whose template text is loaded from a string. viewCustomReport reuses it for custom
        /// templates.
        /// </summary>
        private PerpetuumSoft.Reporting.Components.InlineReportSlot _inlineReportSlot;

		#endregion

        #region Constructor and Destructor

		public ReportEngine()
		{
			InitializeComponent();
			Init();
		}

		public ReportEngine(System.ComponentModel.IContainer container)
		{
			// Registering with the container lets the container dispose this engine along with the
			// other components it holds.
			container.Add(this);
			InitializeComponent();
			// Init must follow InitializeComponent because it configures _printDialog, which is
			// created there.
			Init();
		}

		#endregion

		#region PerpetuumSoft Component

		/// <summary>
		/// Gives code in the same assembly direct access to the shared ReportManager and its data
		/// sources.
		/// </summary>
		internal ReportManager Components
		{
			get { return _reportManager; }
		}

        private void Init()
	    {
            // The dialog gets its own PrintDocument so it has printer settings to show. Print
            // copies those settings to the real print job after the user confirms.
            _printDialog.Document = new PrintDocument();
            // Enables the page-range option in the dialog. Print passes the chosen range on
            // through PrinterSettings.
            _printDialog.AllowSomePages = true;
	    }

		#endregion

		#region	 Report Implementation

        /// <summary>
        /// Print the report with gen. dataset and header text
        /// Some of 'data' parameter is skipped for customized report
        /// </summary>
        /// <param name="name"></param>
        /// <param name="data"></param>
        /// <param name="param"></param>
        /// <param name="_br"></param>
        public void Print(string name, DataSet data, rohParamBase param, BusinessRule _br)
        {
            try
            {
                string strPath = "";

                // Select report path - HQ setting
                if (_br.strOrderType == Convert.ToString(ReportOrderType.ORDER_PURCHASE))
                {
                    strPath = _br.Session.Config.PathPurchaseOrder;
                }
                else if (_br.strOrderType == Convert.ToString(ReportOrderType.ORDER_TRANSFERIN))
                {
                    strPath = _br.Session.Config.PathTransferIn;
                }
                else if (_br.strOrderType == Convert.ToString(ReportOrderType.ORDER_TRANSFEROUT))
                {
                    strPath = _br.Session.Config.PathTransferOut;
                }
                else if (_br.strOrderType == Convert.ToString(ReportOrderType.ORDER_INVOICE))
                {
                    strPath = _br.Session.Config.PathInvoice;
                }
                else
                {
                    strPath = GetReportPath(name);
                }

                // An HQ path that is configured but empty or null falls back to
                // <AppPath>\PopReports\<name>.rst.
                if (strPath == "" || strPath == null) strPath = GetReportPath(name);

                if (!File.Exists(strPath))
                    throw new ValidationException(string.Format("{0} not found.", strPath));

                // The dialog is shown before any data is bound, so a cancel leaves the data
                // sources as the previous call left them.
                if (_printDialog.ShowDialog() != DialogResult.OK) return;

                SetDataSource(data, param);

                _fileReportSlot.FilePath = strPath;
                // Rendering must happen after SetDataSource and after FilePath is set, because the
                // slot renders from the manager's current data sources.
                _fileReportSlot.RenderDocument();

                using (ReportPrintDocument document = new ReportPrintDocument())
                {
                    // print the document
                    document.Source = _fileReportSlot;
                    // Uses the printer, copies and page range the user picked in the dialog.
                    document.PrinterSettings = _printDialog.PrinterSettings;
                    document.Print();
                }
            }
            catch (Exception ex)
            {
                // Clearing drops the DataSet and Parameters references so the next call starts
                // empty.
                ClearDataSource();
                throw ex;
            }
		}

        /// <summary>
        /// Same path resolution as Print, but opens the rendered file slot in a non-modal viewer
        /// owned by ParentForm instead of printing.
        /// </summary>
        public void Preview(string name, DataSet data, rohParamBase param, BusinessRule _br)
        {
            try
            {
                string strPath = "";

                // Select report path - HQ setting
                if (_br.strOrderType == Convert.ToString(ReportOrderType.ORDER_PURCHASE))
                {
                    strPath = _br.Session.Config.PathPurchaseOrder;
                }
                else if (_br.strOrderType == Convert.ToString(ReportOrderType.ORDER_TRANSFERIN))
                {
                    strPath = _br.Session.Config.PathTransferIn;
                }
                else if (_br.strOrderType == Convert.ToString(ReportOrderType.ORDER_TRANSFEROUT))
                {
                    strPath = _br.Session.Config.PathTransferOut;
                }
                else if (_br.strOrderType == Convert.ToString(ReportOrderType.ORDER_INVOICE))
                {
                    strPath = _br.Session.Config.PathInvoice;
                }
                else
                {
                    strPath = GetReportPath(name);
                }

                if (strPath == "" || strPath == null) strPath = GetReportPath(name);

                if (!File.Exists(strPath))
                    throw new ValidationException(string.Format("{0} not found.", strPath));

                SetDataSource(data, param);

                _fileReportSlot.FilePath = strPath;
                _fileReportSlot.RenderDocument();

                frmReport report = new frmReport(_fileReportSlot);
                report.RRRefresh();
                report.Show(ParentForm);
            }
            catch (Exception ex)
            {
                ClearDataSource();
                throw ex;
            }
        }

        /// <summary>
        /// Re-renders into an already open viewer. The template path comes from ro.ReportFullPath
        /// when set, otherwise from the PopReports folder.
        /// </summary>
        public void PreviewRefresh(string name, DataSet data, rohParamBase param, roBase ro, frmReport objReport)
        {
            try
            {
                string strPath = ro != null && !string.IsNullOrEmpty(ro.ReportFullPath) ? ro.ReportFullPath : GetReportPath(name);

                if (!File.Exists(strPath))
                    throw new ValidationException(string.Format("{0} not found.", strPath));

                // Binds the DataSet and Parameters first. The custom branch below then replaces
                // them with the first table of ro.Storage, keyed by that table's name.
                SetDataSource(data, param);
                IReportSource source = null;

                // Custom Report
                if (ro != null && ro.IsCustom)
                {
                    source = viewCustomReport(strPath);

                    _reportManager.DataSources.Clear();
                    _reportManager.DataSources.Add(ro.Storage.Tables[0].TableName, ro.Storage.Tables[0]);
                }
                else
                {
                    _fileReportSlot.FilePath = strPath;
                    _fileReportSlot.RenderDocument();
                    source = _fileReportSlot;
                }

                // Hands the new source and data object to the existing viewer, which then redraws.
                objReport.SetSource(source, ro);
                objReport.RRRefresh();
            }
            catch (Exception ex)
            {
                ClearDataSource();
                throw ex;
            }
        }

        /// <summary>
        /// Loads the template text into the shared inline slot and removes the template's own data
        /// sources before saving it back. The report then reads only what the caller registered on
        /// the manager, not its embedded connection.
        /// </summary>
        private IReportSource viewCustomReport(string filepath)
        {
            using (StreamReader streamReader = new StreamReader(filepath))
            {
                _inlineReportSlot.DocumentStream = streamReader.ReadToEnd();
                var newDoc = _inlineReportSlot.LoadReport();
                newDoc.DataSources.Clear();
                
                _inlineReportSlot.SaveReport(newDoc);
            }
            return _inlineReportSlot;
        }

        /// <summary>
        /// Executes the query once to check that it runs. Only SqlException or
        /// InvalidOperationException produce the edit-query message and false; any other exception
        /// reaches the caller.
        /// </summary>
        private bool TestConnection(string query)
        {
            try
            {
                // Disposing the connection at the end of the using block closes it even if
                // ExecuteReader throws.
                using (SqlConnection cn = new SqlConnection(AppSettings.Database.ConnectionString))
                {
                    SqlCommand cmd = new SqlCommand(query, cn);
                    cn.Open();

                    cmd.ExecuteReader();
                    cn.Close();
                    return true;
                }
            }
            catch (SqlException)
            {
                MessageBox.Show(AppResource.LBL_EDITANDCHECKQUERY);
                return false;
            }
            catch (InvalidOperationException)
            {
                MessageBox.Show(AppResource.LBL_EDITANDCHECKQUERY);
                return false;
            }
        }
        /// <summary>
        /// For Existing Reports Location From FastReports To create Create New View
        /// </summary>
        /// <param name="reportName"></param>
        public void PreviewReport(string reportName)
        {
            // get the report document
            string reportTemplate = string.Empty;
            // When reportName is a rooted path, Path.Combine returns its second argument. The file
            // read is then reportName with its extension changed to .rst, for example
            // C:\R\Sales.rst.
            using (StreamReader streamReader = new StreamReader(Path.Combine(reportName, Path.ChangeExtension(reportName, ".rst"))))
            {
                reportTemplate = streamReader.ReadToEnd();
            }
           

            // create the Inline Report Component
            InlineReportSlot inlineReportSlot = new InlineReportSlot();
            // A new inline slot is created and added to the manager's Reports collection on each
            // call. That keeps one viewer's template separate from the shared _inlineReportSlot.
            _reportManager.Reports.Add(inlineReportSlot);

            // set the TemplateCode property which we want to load
            inlineReportSlot.DocumentStream = reportTemplate;
            PerpetuumSoft.Reporting.DOM.Document newDoc = inlineReportSlot.LoadReport();

            SqlDataSource dataSource = null;
            string selectQuery = string.Empty;

            // Custom Report 2013-06-06
            foreach (DocumentDataSource ds in newDoc.DataSources)
            {
                // Only the first SqlDataSource found is used. Its query is kept, and it is renamed
                // and pointed at the application's connection string.
                dataSource = ds as SqlDataSource;
                if (dataSource != null)
                {
                    selectQuery = dataSource.SelectQuery;
                    dataSource.Name = "DataSource1";
                    dataSource.ConnectionString = AppSettings.Database.ConnectionString;
                    break;
                }
            }
            // In order to load the report should have same number of parameters and Didn't have the value also
            newDoc.DataSources.Clear();

            #region DATA source

            // With no SQL data source in the template, the query is taken from parameter default
            // values. With several parameters the last one wins, and with none the query stays
            // empty.
            if (dataSource == null)
            {
                dataSource =  new SqlDataSource();

                foreach (var param in newDoc.Parameters)
                {
                    Parameter parameter = param as Parameter;
                    selectQuery = parameter.DefaultValue;
                    dataSource.Name = "DataSource1";
                    dataSource.ConnectionString = AppSettings.Database.ConnectionString;
                   
                }
            }

            #endregion

            // Save the Report Document
            inlineReportSlot.SaveReport(newDoc);

            string NewSelectQuery = string.Empty;
            string sOrderby = string.Empty;
            // Only an ORDER BY that does not start the text is split off, because the check is >
            // 0. For "select a from t order by a", selectQuery becomes "select a from t " and
            // sOrderby becomes "order by a".
            int orderby = selectQuery.LastIndexOf("order by", StringComparison.OrdinalIgnoreCase);

            if (orderby > 0)
            {
                sOrderby = selectQuery.Substring(orderby);
                selectQuery = selectQuery.Substring(0, orderby);
            }

            // Wraps the query as a derived table named A and puts the ORDER BY back outside it.
            // The example gives "* From(select a from t )A order by a".
            NewSelectQuery = string.Format("* From({0})A {1}", selectQuery, sOrderby);

            // Keeps the text after the last backslash. "C:\R\Sales.rst" gives "Sales.rst", and a
            // name with no backslash is kept whole because LastIndexOf returns -1.
            string ReportName = reportName.Substring(reportName.LastIndexOf("\\") + 1);

            // The test runs the query without its ORDER BY. On failure the user has already seen a
            // message, so the method simply stops.
            if (!TestConnection(selectQuery))
            {
                return;
            }

            // The template file read above is the report's path (PreviewRefresh reads it again).
            roBase ro = new roCustomReport(ReportMgt, ReportName, NewSelectQuery, Path.ChangeExtension(reportName, ".rst"));

            #region DATA source

            // Registers the data under the same name, "DataSource1", given to the template's
            // source above.
            ro.InitDataSource(dataSource.Name);
  
            // Saved filters live in CommonApplicationData\SelneRia\ReportData\<ReportName>.xml,
            // e.g. "Sales.xml". They are shared by all users of the machine.
            string historyFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelneRia", "ReportData", Path.ChangeExtension(ReportName,"xml"));
            // A missing file leaves the filters at their defaults.
            if (File.Exists(historyFile))
            {
                using (StreamReader strRead = new StreamReader(historyFile))
                {
                    try
                    {
                        string filters = strRead.ReadToEnd();
                        if (!string.IsNullOrEmpty(filters))
                        {
                            // The file's root element text is the encoded filter set.
                            // ObjectEncoder turns it into rrFilterConditions, which are then
                            // copied into the table view's user filters.
                            XDocument doc = XDocument.Parse(filters);   
                            var val = doc.Root.Value;

                            var result = ((rrFilterConditions)ObjectEncoder.TryParse(val, typeof(rrFilterConditions)));
                            ro.TableView.UserFilters.Copy(result);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // Opens the filter dialog on the data object. Cancelling stops before any data is
            // fetched.
            frmFilter filter = new frmFilter();
            filter.Init(ro);

            if (filter.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // Writes the user's filter choices back into ro before GetData runs the query.
            filter.Save(ro);

            #endregion


            ro.GetData();

            // Replaces every data source with the fetched table, keyed by its table name, so the
            // template reads only that table.
            _reportManager.DataSources.Clear();
            _reportManager.DataSources.Add(ro.Storage.Tables[0].TableName, ro.Storage.Tables[0]);

            // Create the form
            frmReport objReport = new frmReport(inlineReportSlot, ro);
            objReport.RRRefresh();
            objReport.Show(ParentForm);
        }
        /// <summary>
        /// For Existing Reports Location From FastReports To create Create New View
        /// </summary>
        /// <param name="reportName"></param>
        public void PreviewReport_OLD(string reportName)
        {
            // get the report document
            string reportTemplate = string.Empty;
            // Older form of PreviewReport. It requires a SqlDataSource and does not split ORDER
            // BY, test the query or rename the data source.
            using (StreamReader streamReader = new StreamReader(Path.Combine(reportName, Path.ChangeExtension(reportName, ".rst"))))
            {
                reportTemplate = streamReader.ReadToEnd();
            }
            // create the Inline Report Component
            InlineReportSlot inlineReportSlot = new InlineReportSlot();
            _reportManager.Reports.Add(inlineReportSlot);

            // set the TemplateCode property which we want to load
            inlineReportSlot.DocumentStream = reportTemplate;
            PerpetuumSoft.Reporting.DOM.Document newDoc = inlineReportSlot.LoadReport();
            SqlDataSource dataSource = null;
            // Custom Report 2013-06-06
            foreach (DocumentDataSource ds in newDoc.DataSources)
            {
                dataSource = ds as SqlDataSource;
                if (dataSource != null)
                {
                    break;
                }
            }
            // A template without a SQL data source cannot be previewed here and raises an
            // exception.
            if (dataSource == null)
                throw new Exception("Data source not found");
            // In order to load the report should have same number of parameters and Didn't have the value also
            newDoc.DataSources.Clear();
            // Save the Report Document
            inlineReportSlot.SaveReport(newDoc);
            
            // The whole query, including any ORDER BY, is wrapped as derived table A.
            string selectQuery = String.Format("* From({0})A", dataSource.SelectQuery);
            string ReportName = reportName.Substring(reportName.LastIndexOf("\\") + 1);

            // Unlike PreviewReport, this passes reportName as given rather than with its extension
            // changed to .rst.
            roBase ro = new roCustomReport(ReportMgt, ReportName, selectQuery, reportName);

            #region DATA source

            ro.InitDataSource(dataSource.Name);

            string historyFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelneRia", "ReportData", Path.ChangeExtension(ReportName, "xml"));
            if (File.Exists(historyFile))
            {
                using (StreamReader strRead = new StreamReader(historyFile))
                {
                    try
                    {
                        string filters = strRead.ReadToEnd();
                        if (!string.IsNullOrEmpty(filters))
                        {
                            XDocument doc = XDocument.Parse(filters);
                            var val = doc.Root.Value;

                            var result = ((rrFilterConditions)ObjectEncoder.TryParse(val, typeof(rrFilterConditions)));
                            ro.TableView.UserFilters.Copy(result);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            frmFilter filter = new frmFilter();
            filter.Init(ro);

            if (filter.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            filter.Save(ro);

            #endregion


            ro.GetData();

            _reportManager.DataSources.Clear();
            _reportManager.DataSources.Add(ro.Storage.Tables[0].TableName, ro.Storage.Tables[0]);

            // Create the form
            frmReport objReport = new frmReport(inlineReportSlot, ro);
            objReport.RRRefresh();
            objReport.Show(ParentForm);
        }
        /// <summary>
        /// Preview variant used for both ordinary and custom (ReportMaster) reports. A non-empty
        /// ro.ReportFullPath wins over any HQ path.
        /// </summary>
        public void Preview2(string name, DataSet data, rohParamBase param, roBase ro, BusinessRule _br)
        {
            try
            {
                string strPath = "";

                // Custom Report (ReportMaster)
                if (ro != null && !string.IsNullOrEmpty(ro.ReportFullPath))
                {
                    strPath = ro.ReportFullPath;
                }
                else
                {
                    // Select Report Path - HQ Setting
                    if (!string.IsNullOrEmpty(name) && name.Contains("PurchaseOrder"))
                    {
                        if (_br.strOrderType == Convert.ToString(ReportOrderType.ORDER_PURCHASE))
                        {
                            strPath = _br.Session.Config.PathPurchaseOrder;
                        }
                        else if (_br.strOrderType == Convert.ToString(ReportOrderType.ORDER_TRANSFERIN))
                        {
                            strPath = _br.Session.Config.PathTransferIn;
                        }
                        else if (_br.strOrderType == Convert.ToString(ReportOrderType.ORDER_TRANSFEROUT))
                        {
                            strPath = _br.Session.Config.PathTransferOut;
                        }
                        else
                        {
                            strPath = GetReportPath(name);
                        }
                    }
                    else if (name == "PurhaseReceipt")
                    {
                        strPath = _br.Session.Config.PathInvoice;
                    }
                    else
                    {
                        strPath = GetReportPath(name);
                    }
                }

                if (strPath == "" || strPath == null) strPath = GetReportPath(name);

                // Here a missing template is reported through GlobalRMS.HandleValidation and the
                // method returns, instead of throwing as the other entry points do.
                if (!File.Exists(strPath))
                {
                    GlobalRMS.HandleValidation(string.Format("{0} not found.", strPath));
                    return;
                }

                SetDataSource(data, param);
                IReportSource source = null;

                // Custom Report
                if (ro != null && ro.IsCustom)
                {
                    // Custom templates are loaded into the shared inline slot without their
                    // embedded data sources. They read the DataSet and Parameters bound just
                    // above.
                    source = viewCustomReport(strPath);
                    // Displaying Reports From ReportMaster
                }
                else
                {
                    _fileReportSlot.FilePath = strPath;
                    _fileReportSlot.RenderDocument();
                    source = _fileReportSlot;
                }

                frmReport report = new frmReport(source, ro);
                // Hides the viewer's filter panel when the data object disables filtering.
                if (ro != null && ro.FilteringDisabled) report.ShowFilter(false);
                report.RRRefresh();
                report.Show(ParentForm);
            }
            catch (Exception ex)
            {
                ClearDataSource();
                throw ex;
            }
        }

        public void Design(string name, DataSet data, rohParamBase param, BusinessRule _br)
        {
            try
            {
                // Data is bound before the path is resolved, so a missing template still reaches
                // the catch block and clears it.
                SetDataSource(data, param);
                string strPath = "";

                // Select report path - HQ setting
                if (_br.strOrderType == Convert.ToString(ReportOrderType.ORDER_PURCHASE))
                {
                    strPath = _br.Session.Config.PathPurchaseOrder;
                }
                else if (_br.strOrderType == Convert.ToString(ReportOrderType.ORDER_TRANSFERIN))
                {
                    strPath = _br.Session.Config.PathTransferIn;
                }
                else if (_br.strOrderType == Convert.ToString(ReportOrderType.ORDER_TRANSFEROUT))
                {
                    strPath = _br.Session.Config.PathTransferOut;
                }
                else if (_br.strOrderType == Convert.ToString(ReportOrderType.ORDER_INVOICE))
                {
                    strPath = _br.Session.Config.PathInvoice;
                }
                else
                {
                    strPath = GetReportPath(name);
                }

                if (strPath == "" || strPath == null) strPath = GetReportPath(name);

                // FilePath is set before the existence check. A missing file therefore leaves the
                // slot pointing at that path.
                _fileReportSlot.FilePath = strPath;

                if (!File.Exists(strPath))
                    throw new ValidationException(string.Format("{0} not found.", strPath));

                frmDesigner frm = new frmDesigner();
                // The designer edits the template through the shared manager, so it sees the data
                // sources bound above.
                frm.ShowDesignerFileReport(_reportManager, _fileReportSlot);
            }
            catch (Exception ex)
            {
                ClearDataSource();
                throw ex;
            }
		}

		/// <summary>
		/// Renders the resolved template to a PDF in the temp folder and returns its full path. The
		/// result is null when file is null or empty, or when no file exists after export.
		/// </summary>
		public string GetFile(string name, DataSet data, rohParamBase param, string addrto, string sub, string txt, string file, BusinessRule _br)
		{
			string pdffile = null;

            if (String.IsNullOrEmpty(file)) return null;

			try
			{
                string strPath = "";

                // Select report path - HQ setting
                if (_br.strOrderType == Convert.ToString(ReportOrderType.ORDER_PURCHASE))
                {
                    strPath = _br.Session.Config.PathPurchaseOrder;
                }
                else if (_br.strOrderType == Convert.ToString(ReportOrderType.ORDER_TRANSFERIN))
                {
                    strPath = _br.Session.Config.PathTransferIn;
                }
                else if (_br.strOrderType == Convert.ToString(ReportOrderType.ORDER_TRANSFEROUT))
                {
                    strPath = _br.Session.Config.PathTransferOut;
                }
                else if (_br.strOrderType == Convert.ToString(ReportOrderType.ORDER_INVOICE))
                {
                    strPath = _br.Session.Config.PathInvoice;
                }
                else
                {
                    strPath = GetReportPath(name);
                }

                if (strPath == "" || strPath == null) strPath = GetReportPath(name);

                if (!File.Exists(strPath))
                    throw new ValidationException(string.Format("{0} not found.", strPath));

                // get performa path
                pdffile = Path.Combine(Path.GetTempPath(), file + ".pdf");
                
                // clean the temp file in path
                if (File.Exists(pdffile))
                {
                    File.Delete(pdffile);
                }

                SetDataSource(data, param);
                
                _fileReportSlot.FilePath = strPath;
                _fileReportSlot.RenderDocument();

                // Export writes the document returned by RenderDocument to pdffile. The final
                // argument is passed as false.
                _pdfExportFilter.Export(_fileReportSlot.RenderDocument(), pdffile, false);
                
                // check again, file need to be exist here
                if (!File.Exists(pdffile))
                {
                    // Callers must treat null as meaning no attachment was produced.
                    pdffile = null;
                }
			}
			catch ( Exception ex )
			{
                ClearDataSource();
				throw ex;
			}

			return pdffile;
		}

		public void SendMail(string name, DataSet data, rohParamBase param, string addrto, string sub, string txt, string file, BusinessRule _br)
		{
			// GetFile sits outside the try block, so its exceptions reach the caller directly,
			// after GetFile has already cleared the data sources itself.
			string pdffile = GetFile(name,data,param,addrto,sub,txt,file,_br);

			try
			{
				Mail.Send(addrto,sub,txt,pdffile);
			}
			catch ( Exception ex )
			{
                ClearDataSource();
				throw ex;
			}
			finally
			{
				// The temporary PDF is deleted whether or not sending succeeded.
				if (pdffile != null) File.Delete(pdffile);
			}
		}

		#endregion

		#region Report Handling

		/// <summary>
		/// Every render starts from an empty collection holding only these entries: the DataSet
		/// under "DataSet" and, when given, the parameters object under "Parameters".
		/// </summary>
		private void SetDataSource(DataSet owner, rohParamBase param)
		{
			_reportManager.DataSources.Clear();
			_reportManager.DataSources.Add("DataSet", owner);

            if (param != null)
            {
                _reportManager.DataSources.Add("Parameters", param);
            }
		}

		/// <summary>
		/// Called from every catch block, so a failed call leaves no data bound to the shared
		/// manager.
		/// </summary>
		private void ClearDataSource()
		{
			_reportManager.DataSources.Clear();
		}

		private string GetReportPath(string strName)
		{
			// For name "Invoice" this gives <AppPath>\PopReports\Invoice.rst.
			return Path.Combine(ConfigFile.AppPath, Path.Combine("PopReports", strName + ".rst"));
		}

		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The container owns every component built in InitializeComponent, so disposing it
			// releases them all. _printDialog is not created with the container.
			if ( disposing && components != null )
			{
				components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            PerpetuumSoft.Reporting.Export.ExtraParameters extraParameters1 = new PerpetuumSoft.Reporting.Export.ExtraParameters();
            PerpetuumSoft.Reporting.Export.ExtraParameters extraParameters2 = new PerpetuumSoft.Reporting.Export.ExtraParameters();
            PerpetuumSoft.Reporting.Export.ExtraParameters extraParameters3 = new PerpetuumSoft.Reporting.Export.ExtraParameters();
            PerpetuumSoft.Reporting.Export.ExtraParameters extraParameters4 = new PerpetuumSoft.Reporting.Export.ExtraParameters();
            PerpetuumSoft.Reporting.Export.ExtraParameters extraParameters5 = new PerpetuumSoft.Reporting.Export.ExtraParameters();
            PerpetuumSoft.Reporting.Export.ExtraParameters extraParameters6 = new PerpetuumSoft.Reporting.Export.ExtraParameters();
            this._reportManager = new PerpetuumSoft.Reporting.Components.ReportManager(this.components);
            this._fileReportSlot = new PerpetuumSoft.Reporting.Components.FileReportSlot(this.components);
            this._pdfExportFilter = new PerpetuumSoft.Reporting.Export.Pdf.PdfExportFilter(this.components);
            this._rtfExportFilter = new PerpetuumSoft.Reporting.Export.Rtf.RtfExportFilter(this.components);
            this._htmlExportFilter = new PerpetuumSoft.Reporting.Export.Html.HtmlExportFilter(this.components);
            this._excelXmlExportFilter = new PerpetuumSoft.Reporting.Export.ExcelXml.ExcelXmlExportFilter(this.components);
            this._excelExportFilter = new PerpetuumSoft.Reporting.Export.Excel.ExcelExportFilter(this.components);
            this._csvExportFilter = new PerpetuumSoft.Reporting.Export.Csv.CsvExportFilter(this.components);
            this._printDialog = new System.Windows.Forms.PrintDialog();
            this._inlineReportSlot = new PerpetuumSoft.Reporting.Components.InlineReportSlot(this.components);
            // 
            // _reportManager
            // 
            this._reportManager.DataSources = new PerpetuumSoft.Reporting.Components.ObjectPointerCollection(new string[0], new object[0]);
            this._reportManager.Reports.AddRange(new PerpetuumSoft.Reporting.Components.ReportSlot[] {
            this._fileReportSlot,
            this._inlineReportSlot});
            // 
            // _fileReportSlot
            // 
            this._fileReportSlot.FilePath = "";
            this._fileReportSlot.ReportName = "Template";
            this._fileReportSlot.ReportScriptType = typeof(PerpetuumSoft.Reporting.Rendering.ReportScriptBase);
            // 
            // _pdfExportFilter
            // 
            this._pdfExportFilter.ChangePermissionsPassword = null;
            this._pdfExportFilter.Compress = true;
            this._pdfExportFilter.ExtraParameters = extraParameters1;
            this._pdfExportFilter.ImageQuality = 75;
            this._pdfExportFilter.UserPassword = null;
            // 
            // _rtfExportFilter
            // 
            this._rtfExportFilter.ExtraParameters = extraParameters2;
            // 
            // _htmlExportFilter
            // 
            this._htmlExportFilter.ExtraParameters = extraParameters3;
            // 
            // _excelXmlExportFilter
            // 
            this._excelXmlExportFilter.ExtraParameters = extraParameters4;
            // 
            // _excelExportFilter
            // 
            this._excelExportFilter.ExtraParameters = extraParameters5;
            this._excelExportFilter.WithoutPageBreaks = false;
            // 
            // _csvExportFilter
            // 
            this._csvExportFilter.ExtraParameters = extraParameters6;
            // 
            // _printDialog
            // 
            this._printDialog.UseEXDialog = true;
            // 
            // _inlineReportSlot
            // 
            this._inlineReportSlot.DocumentStream = "";
            this._inlineReportSlot.ReportName = "";
            this._inlineReportSlot.ReportScriptType = typeof(PerpetuumSoft.Reporting.Rendering.ReportScriptBase);

        }
		#endregion
    }
}

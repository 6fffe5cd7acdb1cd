/*
 * Defines a base report object and one concrete batch report built on it. On construction the base
 * calls overridable factories for its table view, parameter object and empty DataSet. GetData
 * later fills that DataSet through the manager's business rule. Before the manager prints or
 * refreshes the report, the current user filters are copied into the parameters as text. The
 * concrete report lists batches joined to their registers, labels each status and computes an
 * over/short amount, and by default keeps only batches whose status low bit is clear.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;


using MELDADEX.APP.Core.Shared;

using MELDADEX.APP.Forms;

using MELDADEX.APP.Common;

using MELDADEX.RMSPOP.Common;

using MELDADEX.POP.DB.SQL;

using MELDADEX.APP.BO;
using MELDADEX.POP.BO;

namespace MELDADEX.POP.RP
{
    public abstract class roBase
    {
        #region Variables
        /// <summary>
        /// Manager whose BRule supplies database access and table schema; it also receives this
        /// object for printing and refreshing.
        /// </summary>
        private ReportMgt _rm;
        private MELDADEX.RMSPOP.DB.rrTableView _rrTableView;
        private rohParamBase _Params;
        private DataSet _Storage;
        /// <summary>
        /// Set only by the query-taking constructor; the other constructor leaves it null.
        /// </summary>
        public readonly string Query;
        #endregion
        
        #region Public Attributes
        #region Virtual Attributes
        public abstract  string ReportTitle { get; }
        public abstract  string TemplateName { get; }
        #endregion
        
        #region Virtual Functions
        /// <summary>
        /// Called from the constructors and from RefreshTableView, so each call must build a fresh
        /// view.
        /// </summary>
        protected abstract MELDADEX.RMSPOP.DB.rrTableView GetTableView();
        /// <summary>
        /// Callback handler for tool click notification.
        /// </summary>
        public Action<PerpetuumSoft.Reporting.Components.IReportSource> onToolClickHandler { get; set; }
        public virtual void SetHandler(Action<PerpetuumSoft.Reporting.Components.IReportSource> handler) => onToolClickHandler = handler;
        /// <summary>
        /// Full path (file name) for this report.
        /// </summary>
        public virtual string ReportFullPath { get; } = null;
        /// <summary>
        /// Whether this report defines its own SQL query.
        /// </summary>
        public virtual bool IsCustom { get; } = false;
        #endregion
        /// <summary>
        /// We need a way to force filtering disabled for some reports.
        /// </summary>
        public bool FilteringDisabled { get; set; } = false;
        #endregion

        
        #region Constructors + Destructors
        /// <summary>
        /// Builds the view, then the parameters, then the storage, all through virtual calls that
        /// run before any derived constructor body.
        /// </summary>
        internal roBase(ReportMgt rm)
        {
            _rm = rm;
            
          	// In C#, derived field initializers run before this base constructor, so an override
          	// may rely on them but not on assignments in a derived constructor body.
          	_rrTableView = this.GetTableView();
          	_Params = this.GetParams();
          	_Storage = this.GetSchema();
        }
        /// <summary>
        /// Constructor that allows passing a hard-coded SQL query.
        /// </summary>
        internal roBase(ReportMgt rm, string query)
        {
            // Assigned before GetTableView runs, so an override can already read it.
            Query = query;
            _rm = rm;

            _rrTableView = this.GetTableView();
            _Params = this.GetParams();
            _Storage = this.GetSchema();
        }
        #endregion
        
        #region Memory Functions
        /// <summary>
        /// Replaces the schema from GetSchema with an unnamed DataSet holding one empty table
        /// called Name.
        /// </summary>
        public virtual void InitDataSource(string Name)
        {
            _Storage = new DataSet();
            _Storage.Tables.Add(new DataTable(Name));
        }
        #endregion
        
        #region Public Methods
        public ReportMgt Manager
        {
            get { return _rm; }
        }
        
        public MELDADEX.RMSPOP.DB.rrTableView TableView
        {
            get { return _rrTableView; }
        }
        
        public rohParamBase Params
        {
            get { return _Params; }
        }
        
        public DataSet Storage
        {
            get { return _Storage; }
        }
        
        //------------------------------------------------------------------------------
        public bool IsEmpty
        {
            // Reads only the first table, so storage needs at least one table.
            get { return _Storage.Tables[0].Rows.Count == 0; }
        }
        
        public virtual string SortOrderList
        {
            get { return null; }
        }
        
        public virtual pnlReportBase OptionPanel
        {
            get { return null; }
        }
         #endregion
         
         #region Virtual Methods
        public virtual rohParamBase GetParams()
        {
            return new rohParamBase();
        }
         
        //------------------------------------------------------------------------------
        public void RefreshTableView()
        {
          	// A new view object replaces the old one, along with whatever filters were set on it.
          	_rrTableView = this.GetTableView();
        }

        //------------------------------------------------------------------------------
        public ReportMgt GetRM()
        {
            return _rm;
        }
        
        //------------------------------------------------------------------------------
        public virtual DataSet GetSchema()
        {
            // One empty table named "Table", so IsEmpty is true until GetData adds rows.
            DataSet dst;
            dst = new DataSet("DataSet");
            dst.Tables.Add(new DataTable("Table"));
            return (dst);
        }
        
        //------------------------------------------------------------------------------
        public virtual bool GetData()
        {
            // Clear drops rows but keeps the tables, so calling this again does not pile up rows.
            Storage.Clear();
            _rm.BRule.DbRms.Select.FillReport(Storage, TableView);
            // True when the first table received at least one row.
            return (!IsEmpty);
        }
        
        //------------------------------------------------------------------------------
        public virtual void PrintOut()
        {
            // Turns the view's user filters into text so the parameters match the view at print
            // time.
            Params.Filter = this.TableView.UserFilters.ToString();
            _rm.PrintOut(this, _rm.BRule);
        }
        
        //------------------------------------------------------------------------------
        public void RefreshReport(frmReport objReport)
        {
            Params.Filter = this.TableView.UserFilters.ToString();
            _rm.RRRefreshReport(this, objReport);
        }

        #endregion
    }

    /// <summary>
    /// Filter text and sort index passed to the manager; they start as null and 0.
    /// </summary>
    public class rohParamBase
    {
        public string Filter { get; set; }   
        public int SortOrder { get; set; }    
    }

    #region CLASS : roUpdateBatchInfo
    public class roUpdateBatchInfo : roBase
    {
        public override string ReportTitle
        {
            get { return title; }
        }
        public override string TemplateName
        {
            get { return TEMPLATE_NAME; }
        }
        private string title = MELDADEX.APP.Resources.AppResource.LBL_OPEN_BLIND_CLOSEDBATCHES;
        /// <summary>
        /// Also names the column set and the report table in GetTableView.
        /// </summary>
        public string TEMPLATE_NAME = "UpdateBatchInfo";
        internal roUpdateBatchInfo(ReportMgt rm) : base(rm)
        {
        }
        
        #region Virtual Functions
        protected override MELDADEX.RMSPOP.DB.rrTableView GetTableView()
        {
            MELDADEX.RMSPOP.DB.rrTable rrTable;
            MELDADEX.RMSPOP.DB.rrTableView rrTableView;
            // With bit 1 clear, Status & 9 can only be 0 or 8, so the default filter yields only
            // 'Open' and 'Blind Closed'. Style 20 gives yyyy-mm-dd hh:mi:ss, and a closing time
            // earlier than the opening time shows as blank. OverShort is money out plus the
            // closing total, minus the opening total plus money in. With opening 100, sales 50,
            // closing 160 and the rest 0, it is 160 - 150 = 10.
            MELDADEX.RMSPOP.DB.rrQuery queryColumns = new MELDADEX.RMSPOP.DB.rrQuery(
                    " A.BatchNumber," +
                    "A.Status, " +
                    "CASE A.Status & 9 WHEN 0 THEN 'Open' WHEN 8 THEN 'Blind Closed' ELSE 'Closed' END AS BatchStatus, " +
                    "Register.Number, " +
                    "CONVERT(nvarchar, A.OpeningTime, 20) AS OpeningTime, " +
                    "CASE WHEN(A.ClosingTime >= A.OpeningTime) THEN CONVERT(nvarchar, A.ClosingTime, 20) ELSE ' ' END AS ClosingTime, " +
                    "A.OpeningTotal, " +
                    "A.ClosingTotal, " +
                    "(PaidOut + Dropped + LayawayClosed + PaidOnAccount + CustomerDepositRedeemed + ClosingTotal) - (OpeningTotal + Sales + Returns + Tax + Shipping + LayawayPaid + PaidToAccount + CustomerDepositMade + DebitSurcharge + CashBackSurcharge + Vouchers) AS OverShort " +
                    "FROM Batch A LEFT JOIN Register ON A.RegisterID = Register.ID " +
                    "");
            rrTable = new MELDADEX.RMSPOP.DB.rrTable(TEMPLATE_NAME, title, "ID");
            Manager.BRule.TableSchema.AddColumns(rrTable, "UpdateBatchInfo");
            rrTableView = new MELDADEX.RMSPOP.DB.rrTableView(rrTable);
            rrTableView.Query = queryColumns;
            // Keeps rows whose lowest status bit is clear.
            rrTableView.Query.Filters = "(A.Status & 1) = 0";
            rrTableView.SortColumn = "A.BatchNumber";
            return (rrTableView);
        }
        #endregion
    }
    #endregion
}

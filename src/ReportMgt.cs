/*
 * Acts as the central entry point for showing, printing, designing, refreshing and mailing
 * reports. It keeps one shared report engine, created on first use, and routes that engine's
 * hyperlink clicks into its own HyperLink event. Output decides whether Print sends a report to
 * print, to design or to preview. While the shared engine is flagged busy, or when the report
 * implements roiMaster, work goes to a temporary engine that is disposed once that single job
 * ends. Print sets IsBusy for the duration of each job and clears it even when the job throws.
 */
using System;
using System.Data;
using System.Resources;
using System.Windows.Forms;
using PerpetuumSoft.Reporting.DOM;
using MELDADEX.APP.Common;
using MELDADEX.APP.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.APP.ReportViewer;
using MELDADEX.APP.ReportViewer.Shared;
using MELDADEX.POP.BO;
using MELDADEX.POP.Common;
using MELDADEX.RMSPOP.Common;
using MELDADEX.RMSPOP.DB;
using MELDADEX.RMSPOP.Forms;
using MELDADEX.RV;
using MELDADEX.SR.Rules;

namespace MELDADEX.POP.RP
{
    // report software
    public class ReportMgt
    {
        private BusinessRule _brule;
        private ReportBroker _broker;
        private ReportEngine _engine;
        private ReportResource _res;
        private ReportEngineOutput _output;

        private IMDIController _controller;

        public event HyperLinkEventHandler HyperLink;

        # region "constructor"
        /// <summary>
        /// This constructor is needed before R is used, because creating the shared engine reads
        /// the controller's form.
        /// </summary>
        public ReportMgt(BusinessRule br, IMDIController controller)
            : this(br)
        {
            this._controller = controller;
        }

        public ReportMgt(BusinessRule br)
        {
            this._brule = br;
            this._broker = new ReportBroker(this);
            this._res = new ReportResource();

            // Every new manager passes its business rule to GateWay, so the rule in use there is
            // the one from the most recently built manager.
            GateWay.Initialize(br);
        }
        # endregion

        # region "Properties"
        public BusinessRule BRule
        {
            get { return this._brule; }
        }

        public ReportBroker Broker
        {
            get { return this._broker; }
        }

        public ReportResource Res
        {
            get { return this._res; }
        }

        /// <summary>
        /// Output is read on every Print call, so changing it affects the next job; any value other
        /// than Report or Disgin falls through to preview.
        /// </summary>
        public ReportEngineOutput Output
        {
            get { return this._output; }
            set { this._output = value; }
        }
        # endregion

        # region "Methods"
        /// <summary>
        ///get report engine
        /// </summary>
        /// <returns>ReportEngine object</returns>
        internal ReportEngine R
        {
            // The engine is created once and reused; the hyperlink handler is attached only at
            // creation, so it is subscribed a single time.
            get
            {
                if (this._engine == null)
                {
                    this._engine = new ReportEngine();
                    this._engine.ParentForm = this._controller.Form;
                    this._engine.ReportMgt = this;
                    this._engine.Components.HyperlinkClick += Engine_HyperlinkClick;
                }
                return this._engine;
            }

        }

        /// <summary>
        /// Does nothing when there are no subscribers; otherwise it raises HyperLink with the
        /// manager as sender.
        /// </summary>
        protected virtual void HyperLinkClick(string hyperlink)
        {
            if (this.HyperLink == null)
                return;

            this.HyperLink(
                this,
                new HyperLinkEventArgs(hyperlink)
            );
        }
        /// <summary>
        /// print out report
        /// </summary>
        /// <param name="ro">report object</param>
        /// <param name="_br">business rule</param>
        public void PrintOut(roBase ro, BusinessRule _br)
        {
            // Ordinary reports use the shared engine and the Preview2 path, which also receives
            // the report object.
            if (!(ro is roiMaster))
            {
                Print(R, ro.TemplateName, ro.Storage, ro.Params, ro, _br);
                return;
            }

            // A master report gets its own engine whose hyperlink clicks go straight to the report
            // object and never reach the manager's HyperLink event; the engine is disposed when
            // printing ends.
            using (ReportEngine e = new ReportEngine())
            {
                e.ParentForm = this._controller.Form;
                e.Components.HyperlinkClick += ((roiMaster)ro).HyperlinkClick;

                Print(e, ro.TemplateName, ro.Storage, ro.Params, _br);
            }
        }

        public void PreviewReport(string reportName)
        {
            R.PreviewReport(reportName);
        }

        public void RRRefreshReport(roBase ro, frmReport objReport)
        {
            // Master reports are skipped here, because they are never shown in the shared engine.
            if (ro is roiMaster)
            {
                return;
            }

            R.PreviewRefresh(ro.TemplateName, ro.Storage, ro.Params, ro, objReport);
        }

        /// <summary>
        /// Method to Print PurchaseOrder Report
        /// </summary>
        /// <param name="name"></param>
        /// <param name="data"></param>
        /// <param name="param"></param>
        public void PrintOut(string name, DataSet data, rohParamBase param, BusinessRule _br)
        {
            roBase ro = null;
            // Each recognised name picks a broker key; an unrecognised name leaves ro null and it
            // is passed on unchanged. Only "PurchaseOrder" turns filtering off.
            switch (name)
            {
                case "PurchaseOrder":
                    ro = this.Broker.Create("ORDER_PO");
                    ro.FilteringDisabled = true;
                    break;
                case "PurhaseReceipt":
                    ro = this.Broker.Create("ORDER_RC");
                    break;
                case "PurchaseOrderMatrix":
                    ro = this.Broker.Create("ORDER_PO_MATRIX");
                    break;
                case "PurchaseInvoice":
                    ro = this.Broker.Create("ORDER_INVOICE");
                    break;
                case "PurchaseCrNote":
                    ro = this.Broker.Create("ORDER_RC");
                    break;
            }

            // IsBusy is only true while a Print call is running, so this check sends a nested
            // request, such as one started from inside a preview, to a temporary engine instead of
            // the shared one.
            var isIdle = !this.R.IsBusy;
            if (isIdle)
            {
                this.Print(R, name, data, param, ro, _br);
            }
            else
            {
                // The temporary engine has no hyperlink handler attached, so clicks in its output
                // do not raise HyperLink.
                using (ReportEngine e = new ReportEngine())
                {
                    e.ParentForm = this._controller.Form;
                    Print(e, name, data, param, ro, _br);
                }
            }
        }

        /// <summary>
        /// print report
        /// </summary>
        /// <param name="report">report engine</param>
        /// <param name="param">parameter object</param>
        private void Print(ReportEngine report, string name, DataSet data, rohParamBase param, roBase ro, BusinessRule _br)
        {
            // The finally block clears IsBusy even if the engine throws, otherwise PrintOut would
            // keep choosing a temporary engine for every later job.
            try
            {
                report.IsBusy = true;
                switch (this._output)
                {
                    case ReportEngineOutput.Report:
                        report.Print(name, data, param, _br);
                        break;
                    case ReportEngineOutput.Disgin:
                        report.Design(name, data, param, _br);
                        break;
                    case ReportEngineOutput.Preview:
                    default:
                        report.Preview2(name, data, param, ro, _br);
                        break;
                }
            }
            finally
            {
                report.IsBusy = false;
            }
        }

        /// <summary>
        /// Matches the other Print overload except that preview calls Preview without a report
        /// object; it is used for master reports.
        /// </summary>
        private void Print(ReportEngine report, string name, DataSet data, rohParamBase param, BusinessRule _br)
        {
            try
            {
                report.IsBusy = true;
                switch (this._output)
                {
                    case ReportEngineOutput.Report:
                        report.Print(name, data, param, _br);
                        break;
                    case ReportEngineOutput.Disgin:
                        report.Design(name, data, param, _br);
                        break;
                    case ReportEngineOutput.Preview:
                    default:
                        report.Preview(name, data, param, _br);
                        break;
                }
            }
            finally
            {
                report.IsBusy = false;
            }
        }

        private void Engine_HyperlinkClick(object sender, PerpetuumSoft.Reporting.Components.HyperlinkEventArgs e)
        {
            try
            {
                // Marking the click handled stops the engine from applying its own default action
                // to the link.
                e.Handled = true;

                // Exceptions from HyperLink subscribers are caught and shown in a message box, so
                // they do not travel back into the report engine.
                HyperLinkClick(e.Hyperlink);
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    ex.Message,
                    AppResource.STORE_OPR_MANAGER,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
            }

        }

        /// <summary>
        /// Passes all arguments through to the shared engine's GetFile and returns its result.
        /// </summary>
        public string POFile(string name, DataSet data, rohParamBase param, string addrto, string sub, string txt, string file, BusinessRule BrRules)
        {
            return this.R.GetFile(name, data, param, addrto, sub, txt, file, BrRules);

        }

        /// <summary>
        /// Passes all arguments through to the shared engine, which does the sending.
        /// </summary>
        public void SendMail(string name, DataSet data, rohParamBase param, string addrto, string sub, string txt, string file, BusinessRule BrRules)
        {
            this.R.SendMail(name, data, param, addrto, sub, txt, file, BrRules);
        }
        #endregion
    }
}

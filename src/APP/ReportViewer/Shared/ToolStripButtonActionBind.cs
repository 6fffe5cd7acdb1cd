using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using PerpetuumSoft.Reporting.Windows.Forms;

namespace MELDADEX.APP.ReportViewer.Shared
{
    /// <summary>
    /// Binds a toolbar button to a report viewer action: a click on the button (a ToolClick of
    /// its toolbars manager for a tool with the button's key) executes the bound action.
    /// </summary>
    public class ToolStripButtonActionBind : ActionBind
    {
        #region Fields

        private readonly ButtonTool tool;

        #endregion

        #region Constructors

        /// <summary>
        /// Binds the given button. A null button gives a bind that never fires.
        /// </summary>
        /// <param name="tool">The toolbar button (may be null).</param>
        public ToolStripButtonActionBind(ButtonTool tool)
        {
            this.tool = tool;
            if (this.tool == null)
            {
                return;
            }

            // The manager is known once the tool belongs to it; until then, look again when idle.
            if (!this.TrySubscribe())
            {
                Application.Idle += this.Application_Idle;
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Subscribes to the tool's manager as soon as the tool has one.
        /// </summary>
        private void Application_Idle(object sender, EventArgs e)
        {
            if (this.TrySubscribe())
            {
                Application.Idle -= this.Application_Idle;
            }
        }

        /// <summary>
        /// Runs the bound action when the clicked tool has this button's key.
        /// </summary>
        private void Manager_ToolClick(object sender, ToolClickEventArgs e)
        {
            if (e.Tool != null && string.Equals(e.Tool.Key, this.tool.Key, StringComparison.Ordinal))
            {
                this.OnExecute();
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Subscribes to the ToolClick of the tool's manager; false while the tool has none.
        /// </summary>
        private bool TrySubscribe()
        {
            UltraToolbarsManager toolbarsManager = this.tool.ToolbarsManager;
            if (toolbarsManager == null)
            {
                return false;
            }

            toolbarsManager.ToolClick += this.Manager_ToolClick;
            return true;
        }

        #endregion
    }
}

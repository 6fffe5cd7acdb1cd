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
        /// Binds the given button of a toolbars manager. A null button gives a bind that never fires.
        /// </summary>
        public ToolStripButtonActionBind(ButtonTool tool)
        {
            this.tool = tool;
            if (this.tool != null && this.tool.ToolbarsManager != null)
            {
                this.tool.ToolbarsManager.ToolClick += this.Manager_ToolClick;
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Runs the bound action when the clicked tool has this button's key.
        /// </summary>
        private void Manager_ToolClick(object sender, ToolClickEventArgs e)
        {
            if (e.Tool != null && e.Tool.Key == this.tool.Key)
            {
                this.OnExecute();
            }
        }

        #endregion
    }
}

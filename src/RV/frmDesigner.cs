using System;
using System.Windows.Forms;
using PerpetuumSoft.Reporting.Components;

namespace MELDADEX.RV
{
    /// <summary>
    /// Opens the reporting engine's template designer for a file report.
    /// </summary>
    public class frmDesigner
    {
        #region Methods

        /// <summary>
        /// Opens the engine's designer on the slot's template file (edited in place). The slot is
        /// tied to the manager first, so the designer uses the manager's owner form and data.
        /// </summary>
        /// <param name="manager">The report manager holding the report's data sources.</param>
        /// <param name="slot">The file slot whose FilePath names the template.</param>
        /// <returns>The designer window (shown modeless).</returns>
        public Form ShowDesignerFileReport(ReportManager manager, FileReportSlot slot)
        {
            if (slot == null)
            {
                throw new ArgumentNullException("slot");
            }

            if (manager != null && slot.Manager != manager)
            {
                manager.Reports.Add(slot);
            }
            return slot.DesignTemplate();
        }

        #endregion
    }
}

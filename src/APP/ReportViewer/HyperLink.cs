using System;

namespace MELDADEX.APP.ReportViewer
{
    #region Hyperlink event

    /// <summary>
    /// Handles a click on a hyperlink of a shown report.
    /// </summary>
    /// <param name="sender">The report manager that raised the event.</param>
    /// <param name="e">The clicked hyperlink.</param>
    public delegate void HyperLinkEventHandler(object sender, HyperLinkEventArgs e);

    /// <summary>
    /// Data of a hyperlink click in a shown report.
    /// </summary>
    public class HyperLinkEventArgs : EventArgs
    {
        private readonly string hyperlink;

        /// <summary>
        /// Creates the event data for the given hyperlink text.
        /// </summary>
        /// <param name="hyperlink">The hyperlink text of the clicked report element.</param>
        public HyperLinkEventArgs(string hyperlink)
        {
            this.hyperlink = hyperlink;
        }

        /// <summary>
        /// The hyperlink text of the clicked report element.
        /// </summary>
        public string Hyperlink
        {
            get { return this.hyperlink; }
        }
    }

    #endregion
}

using System;

namespace MELDADEX.APP.ReportViewer.Shared
{
    /// <summary>
    /// Data of a report viewer tool button click that is passed on to the session's listeners
    /// (SessionRMS.ToolButtonClicked).
    /// </summary>
    public class ToolButtonEventArgs : EventArgs
    {
        /// <summary>
        /// What raised the event (e.g. "email" for the mail button).
        /// </summary>
        public object Sender { get; set; }

        /// <summary>
        /// The data of the click (e.g. the exported file name for "email").
        /// </summary>
        public object Params { get; set; }
    }
}

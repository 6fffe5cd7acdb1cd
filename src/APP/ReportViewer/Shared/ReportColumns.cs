namespace MELDADEX.APP.ReportViewer.Shared
{
    /// <summary>
    /// Column set of a custom report viewer. The viewer only keeps a reference to it
    /// (CustomReportViewer.SetReportColumn); nothing reads its contents.
    /// </summary>
    public class ReportColumns
    {
    }
}

namespace MELDADEX.POP.Common
{
    /// <summary>
    /// Where ReportMgt sends a report: preview window (default), printer, or designer.
    /// </summary>
    public enum ReportEngineOutput
    {
        Preview,
        Report,
        Disgin
    }
}

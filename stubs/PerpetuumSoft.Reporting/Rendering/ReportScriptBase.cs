// Stand-in for the PerpetuumSoft reporting engine: ReportScriptBase, the script base type that the
// designer code names for report slots. The stand-in runs no scripts; the type only exists.

namespace PerpetuumSoft.Reporting.Rendering
{
    /// <summary>
    /// Base type of report scripts (named by ReportScriptType; no scripts are run).
    /// </summary>
    public class ReportScriptBase
    {
    }
}

using MELDADEX.POP.BO;
using MELDADEX.RMSPOP.Common;

namespace MELDADEX.SR.Rules
{
    /// <summary>
    /// Gives report windows the session of the business rule that ReportMgt was built with.
    /// </summary>
    public static class GateWay
    {
        public static void Initialize(BusinessRule br)
        {
            Session = br.Session;
        }

        public static SessionRMS Session { get; private set; }
    }
}

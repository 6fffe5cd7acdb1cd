/*
 * Report objects implementing this receive hyperlink clicks from their own engine.
 */
using PerpetuumSoft.Reporting.Components;

namespace MELDADEX.POP.RP
{
    public interface roiMaster
    {
        void HyperlinkClick(object sender, HyperlinkEventArgs e);
    }
}

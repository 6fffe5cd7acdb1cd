using System.Windows.Forms;

namespace MELDADEX.APP.Forms
{
    /// <summary>
    /// The main window that report windows open over.
    /// </summary>
    public interface IMDIController
    {
        Form Form { get; }
    }
}

using System.Windows.Forms;
using MELDADEX.APP.Resources;

namespace MELDADEX.RMSPOP.Common
{
    /// <summary>
    /// Tells the user of a failed check or an error.
    /// </summary>
    public static class GlobalRMS
    {
        public static void HandleValidation(string message)
        {
            MessageBox.Show(message, AppResource.STORE_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static void HandleError(string message)
        {
            MessageBox.Show(message, AppResource.STORE_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}

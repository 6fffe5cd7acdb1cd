// Stand-in for the Infragistics Windows Forms controls: the plain button and label of
// Infragistics.Win.Misc, as the Windows Forms Button and Label.
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    /// <summary>A push button.</summary>
    public class UltraButton : Button
    {
    }

    /// <summary>A text label.</summary>
    public class UltraLabel : Label
    {
    }
}

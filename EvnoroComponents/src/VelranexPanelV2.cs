using System.Windows.Forms;

namespace EvnoroComponents
{
    /// <summary>
    /// The program's content panel: a Windows Forms Panel whose Text is translated with the form.
    /// </summary>
    public class VelranexPanelV2 : Panel
    {
    }
}

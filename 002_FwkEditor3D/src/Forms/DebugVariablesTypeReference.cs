using System.Windows.Forms;

namespace FwkEditor3D.Forms
{
    /// <summary>
    /// The variables page of the editor's debug tabs. The editor takes that page out of its tabs
    /// when it starts, so nothing is shown on it.
    /// </summary>
    public class DebugVariablesTypeReference : UserControl
    {
    }
}

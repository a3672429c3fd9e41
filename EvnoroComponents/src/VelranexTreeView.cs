using System.Windows.Forms;

namespace EvnoroComponents
{
    /// <summary>
    /// The program's tree view: a Windows Forms TreeView.
    /// </summary>
    public class VelranexTreeView : TreeView
    {
    }
}

/*
 * Contract for a modal dialog that collects a name and can offer choices from a bound data source
 * shown through DisplayMember in a combo box.
 */
using System.Windows.Forms;

namespace Welnevan.ProductConfigurator.Assembling.Forms
{
    public interface IInputNameForm
    {
        object DataSource { get; set; }
        string DisplayMember { get; set; }
        string InputName { get; set; }
        DialogResult ShowDialog(IWin32Window owner = null);
        DialogResult ShowDialog(IWin32Window owner, bool comboBoxVisible);
    }
}

/*
 * Contract for a modal texture manager dialog whose contents can be refreshed on demand.
 */
using System.Windows.Forms;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.ProductConfigurator.Assembling.Forms
{
    public interface ITextureManagerForm
    {
        DialogResult ShowDialog(IWin32Window owner = null);
        void Refresh();
    }
}

/*
 * Creates a panel docked to fill its parent, with no configuration of its own.
 */
using System.Windows.Forms;

namespace Welnevan.ProductConfigurator.GUI.WinForm
{
    public class ContainerInterpreter : WinformsGuiObjectInterpreter
    {
        public override object CreateUIComponent()
        {
            return new Panel{Dock = DockStyle.Fill};
        }
    }
}

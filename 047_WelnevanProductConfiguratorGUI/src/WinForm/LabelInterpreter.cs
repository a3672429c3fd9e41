/*
 * Creates an auto-sizing transparent label. Its text is copied once from the GUI label, and the
 * base interpreter sets its position.
 */
using System.Drawing;
using System.Windows.Forms;
using Welnevan.ProductConfigurator.GUI.GuiComponents;
using Label = System.Windows.Forms.Label;

namespace Welnevan.ProductConfigurator.GUI.WinForm
{
    public class LabelInterpreter : ScreenComponentInterpreter
    {
        public override object CreateUIComponent()
        {
            // With AutoSize on, the label sizes itself to its text.
            return new Label{AutoSize = true, BackColor = Color.Transparent};
        }
        public override void ConfigureUIComponent(object component, GuiObject guiObject, IProductUpdateManager productGuiManager)
        {
            base.ConfigureUIComponent(component, guiObject, productGuiManager);
            var label = component as Label;
            var pb = guiObject as GuiComponents.Label;
            label.Text = pb.Text;
        }
    }
}

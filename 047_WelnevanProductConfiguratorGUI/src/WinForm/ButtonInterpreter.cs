/*
 * Creates a WinForms button, has the base interpreter position and size it, and copies the GUI
 * button's text into its caption.
 */
using System.Windows.Forms;
using Welnevan.ProductConfigurator.GUI.GuiComponents;
using Button = System.Windows.Forms.Button;

namespace Welnevan.ProductConfigurator.GUI.WinForm
{
    public class ButtonInterpreter : ScreenComponentInterpreter
    {
        public override object CreateUIComponent()
        {
            return new Button();
        }
        public override void ConfigureUIComponent(object component, GuiObject guiObject, IProductUpdateManager productGuiManager)
        {
            // Base call comes first, so location and size are applied before the text.
            base.ConfigureUIComponent(component, guiObject, productGuiManager);
            var pb = guiObject as GuiComponents.Button;
            (component as Control).Text = pb.Text;
        }
    }
}

/*
 * Creates the dialog form, titles it and wires its children: any button child closes the form and
 * any picture child is pushed behind the other controls.
 */
using System.Windows.Forms;
using Welnevan.ProductConfigurator.GUI.GuiComponents;
using Button = System.Windows.Forms.Button;

namespace Welnevan.ProductConfigurator.GUI.WinForm
{
    public class DialogInterpreter : ScreenComponentInterpreter
    {
        public override object CreateUIComponent()
        {
            return new Form();
        }
        public override void ConfigureUIComponent(object component, GuiObject guiObject, IProductUpdateManager productGuiManager)
        {
            base.ConfigureUIComponent(component, guiObject, productGuiManager);
            var dialog = guiObject as Dialog;
            var form = (Form)component;

            form.Text = dialog.Title;
            // Manual positioning lets the opening button set Location before the dialog is shown.
            form.StartPosition = FormStartPosition.Manual;
        }
        public override void AddChildToContainer(object containerComponent, object childComponent)
        {
            base.AddChildToContainer(containerComponent, childComponent);
            var button = childComponent as Button;
            if(button != null)
            {
                // Every button child closes the dialog, in addition to whatever else it does.
                button.Click += (s, e) => ((Form)containerComponent).Close();
            }
            var image = childComponent as PictureBox;
            if (image != null)
            {
                // Sent to back so the image acts as a background under the other controls.
                image.SendToBack();
            }
        }
    }
}

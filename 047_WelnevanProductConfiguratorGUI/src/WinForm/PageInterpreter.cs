/*
 * Creates a page panel, sets its Text to the page title, and pushes picture children behind the
 * other controls as they are added.
 */
using System.Windows.Forms;
using Welnevan.ProductConfigurator.GUI.GuiComponents;
using Image = System.Drawing.Image;

namespace Welnevan.ProductConfigurator.GUI.WinForm
{
    public class PageInterpreter : WinformsGuiObjectInterpreter
    {
        public override object CreateUIComponent()
        {
            return new Panel();
        }
        public override void ConfigureUIComponent(object component, GuiObject guiObject, IProductUpdateManager productGuiManager)
        {
            base.ConfigureUIComponent(component, guiObject, productGuiManager);
            var panel = component as Panel;
            var page = guiObject as Page;
            panel.Text = page.Title;
        }
        public override void AddChildToContainer(object containerComponent, object childComponent)
        {
            // The base call runs first so the picture is already a child when SendToBack reorders
            // it, making the image a backdrop.
            base.AddChildToContainer(containerComponent, childComponent);
            var image = childComponent as PictureBox;
            if (image != null)
            {
                image.SendToBack();
            }
        }
    }
}

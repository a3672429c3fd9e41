/*
 * Creates a transparent picture box that stretches its image to the control's size and loads it
 * from the library's resource folder.
 */
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Welnevan.ProductConfigurator.GUI.GuiComponents;

namespace Welnevan.ProductConfigurator.GUI.WinForm
{
    public class ImageInterpreter : ScreenComponentInterpreter
    {
        public override object CreateUIComponent()
        {
            return new PictureBox();
        }
        public override void ConfigureUIComponent(object component, GuiObject guiObject, IProductUpdateManager productGuiManager)
        {
            base.ConfigureUIComponent(component, guiObject, productGuiManager);
            var pb = component as PictureBox;
            var image = guiObject as GuiComponents.Image;

            pb.BackColor = Color.Transparent;
            pb.SizeMode = PictureBoxSizeMode.StretchImage;
            // Path.Combine joins the resources root and the image name, so logo.png becomes a file
            // directly under that root; an already rooted name is returned unchanged.
            pb.ImageLocation = Path.Combine(productGuiManager.Library.Settings.LibraryRoots.ResourcesFull, image.ImageName);
        }
    }
}

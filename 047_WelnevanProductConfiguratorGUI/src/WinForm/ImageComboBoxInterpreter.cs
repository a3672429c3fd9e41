/*
 * Creates an image combo box control with a material button and initialises it from the GUI object
 * and the library's resource folder. Whenever the list selection changes, it writes the selected
 * element's ID to the parameter and updates the product.
 */
using System;
using System.Windows.Forms;
using Welnevan.ProductConfigurator.GUI.GuiComponents;
using Welnevan.ProductConfigurator.GUI.WinForm.Controls;
using Welnevan.UIControls;

namespace Welnevan.ProductConfigurator.GUI.WinForm
{
    public class ImageComboBoxInterpreter : ScreenComponentInterpreter
    {
        public override object CreateUIComponent()
        {
            return new ImageComboBoxControl(new MaterialButton());
        }

        public override void ConfigureUIComponent(object component, GuiObject guiObject, IProductUpdateManager productGuiManager)
        {
            base.ConfigureUIComponent(component, guiObject, productGuiManager);
            var imageComboBoxControl = component as ImageComboBoxControl;
            var customList = imageComboBoxControl.ListView;
            var imageComboBox = guiObject as ImageComboBox;

            customList.View = View.List;
            imageComboBoxControl.Init(imageComboBox, productGuiManager.Library.Settings.LibraryRoots.ResourcesFull);
            // The value written is the selected element's string ID, not the list index.
            customList.SelectedIndexChanged += (s, e) => ChangeParameterAndUpdate(imageComboBox, GetSelectedElement(imageComboBoxControl), productGuiManager);
        }
        private String GetSelectedElement(ImageComboBoxControl control)
        {
            // Reading the selection also closes the list, so the drop-down closes on each pick.
            control.ListViewOn = false;
            return control.ListView.SelectedElementID;
        }
    }
}

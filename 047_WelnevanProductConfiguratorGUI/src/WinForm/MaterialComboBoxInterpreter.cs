/*
 * Creates a material combo box control and initialises it from the GUI object and the product
 * library. On each list selection change, it writes the selected element, read as a string, to the
 * parameter and updates the product.
 */
using System;
using System.Windows.Forms;
using Welnevan.ProductConfigurator.GUI.GuiComponents;
using Welnevan.ProductConfigurator.GUI.WinForm.Controls;

namespace Welnevan.ProductConfigurator.GUI.WinForm
{
    public class MaterialComboBoxInterpreter : ScreenComponentInterpreter
    {
        public override object CreateUIComponent()
        {
            return new MaterialComboBoxControl(new MaterialButton());
        }

        public override void ConfigureUIComponent(object component, GuiObject guiObject, IProductUpdateManager productGuiManager)
        {
            base.ConfigureUIComponent(component, guiObject, productGuiManager);
            var materialComboBoxControl = component as MaterialComboBoxControl;
            var materialComboBox = guiObject as MaterialComboBox;

            // Init receives the whole library, whereas the image combo box receives only the
            // resources path.
            materialComboBoxControl.Init(materialComboBox, productGuiManager.Library);
            materialComboBoxControl.ListView.SelectedIndexChanged += (s, e) => ChangeParameterAndUpdate(materialComboBox, GetSelectedElement(materialComboBoxControl), productGuiManager);
        }
        private String GetSelectedElement(ComboBoxX control)
        {
            // Reading the selection also closes the list; a selected element that is not a string
            // yields null through the as cast.
            control.ListViewOn = false;
            return control.SelectedElement as String;
        }
    }
}

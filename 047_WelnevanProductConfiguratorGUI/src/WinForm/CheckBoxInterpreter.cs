/*
 * Creates a check box bound to a parameter. It shows as a toggle button or a normal box, starts
 * from the parameter's value, and writes the new state back and updates the product on every
 * change.
 */
using System.Windows.Forms;
using Welnevan.ProductConfigurator.GUI.GuiComponents;
using Welnevan.RubyScripting.Typing;
using CheckBox = System.Windows.Forms.CheckBox;

namespace Welnevan.ProductConfigurator.GUI.WinForm
{
    public class CheckBoxInterpreter : ScreenComponentInterpreter
    {
        public override object CreateUIComponent()
        {
            return new CheckBox();
        }
        public override void ConfigureUIComponent(object component, GuiObject guiObject, IProductUpdateManager productGuiManager)
        {
            base.ConfigureUIComponent(component, guiObject, productGuiManager);
            var checkBox = component as CheckBox;
            var guiCheckBox = guiObject as GuiComponents.CheckBox;

            checkBox.Appearance = guiCheckBox.IsButton ? Appearance.Button : Appearance.Normal;
            // A non-empty AltDisplayName is used; otherwise the caption is DisplayName.
            checkBox.Text = string.IsNullOrEmpty(guiCheckBox.AltDisplayName) ? guiCheckBox.DisplayName : guiCheckBox.AltDisplayName;
            // The initial state is set before the handler is attached, so it does not trigger a
            // parameter change.
            checkBox.Checked = BooleanType.ToBoolean(guiCheckBox.ParameterValue);
            checkBox.CheckedChanged += (s, e) => ChangeParameterAndUpdate(guiCheckBox, checkBox.Checked, productGuiManager);
        }
    }
}

/*
 * Builds a DotNetBar CheckBoxX for a checkbox GUI object and lets the base interpreter configure
 * it. It then sets the style, caption and checked state from that object and writes later user
 * changes back to the product.
 */
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Welnevan.ProductConfigurator.GUI;
using Welnevan.ProductConfigurator.GUI.GuiComponents;
using Welnevan.ProductConfigurator.GUI.WinForm;
using Welnevan.RubyScripting.Typing;
using CheckBox = Welnevan.ProductConfigurator.GUI.GuiComponents.CheckBox;

namespace RenviRen.Common.Controls.ScriptParameterControls
{
    internal class RenviRenCheckBoxInterpreter : ScreenComponentInterpreter
    {
        public override object CreateUIComponent()
        {
            return new CheckBoxX();
        }

        public override void ConfigureUIComponent(object component, GuiObject guiObject, IProductUpdateManager productGuiManager)
        {
            base.ConfigureUIComponent(component, guiObject, productGuiManager);

            var checkBox = component as CheckBoxX;
            var guiCheckBox = guiObject as CheckBox;

            checkBox.CheckBoxStyle = guiCheckBox.IsButton ? eCheckBoxStyle.RadioButton : eCheckBoxStyle.CheckBox;
            // A null or empty AltDisplayName falls back to DisplayName.
            checkBox.Text = string.IsNullOrEmpty(guiCheckBox.AltDisplayName) ? guiCheckBox.DisplayName : guiCheckBox.AltDisplayName;

            checkBox.Checked = BooleanType.ToBoolean(guiCheckBox.ParameterValue);

            // The handler is attached after the initial Checked assignment, so loading the current
            // value is not sent back as a parameter change.
            checkBox.CheckedChanged += (s, e) => GuiObjectInterpreter.ChangeParameterAndUpdate(guiCheckBox, checkBox.Checked, productGuiManager);
        }
    }
}

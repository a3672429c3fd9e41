/*
 * Keeps MaterialComboBoxInterpreter's behaviour but builds its MaterialComboBoxControl around a
 * new RenviRenMaterialButton, so each created control gets its own ButtonX.
 */
using System.Windows.Forms;
using Welnevan.ProductConfigurator.GUI;
using Welnevan.ProductConfigurator.GUI.GuiComponents;
using Welnevan.ProductConfigurator.GUI.WinForm;
using Welnevan.ProductConfigurator.GUI.WinForm.Controls;

namespace RenviRen.Common.Controls.ScriptParameterControls
{
    internal class RenviRenMaterialComboBoxInterpreter : MaterialComboBoxInterpreter
    {
        public override object CreateUIComponent()
        {
            return new MaterialComboBoxControl(new RenviRenMaterialButton());
        }
    }
}

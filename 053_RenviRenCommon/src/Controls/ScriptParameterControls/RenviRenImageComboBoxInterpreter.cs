/*
 * Keeps ImageComboBoxInterpreter's behaviour but builds its ImageComboBoxControl around a new
 * RenviRenMaterialButton, so the control's button is the DotNetBar ButtonX that class wraps.
 */
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Welnevan.ProductConfigurator.GUI;
using Welnevan.ProductConfigurator.GUI.GuiComponents;
using Welnevan.ProductConfigurator.GUI.WinForm;
using Welnevan.ProductConfigurator.GUI.WinForm.Controls;

namespace RenviRen.Common.Controls.ScriptParameterControls
{
    internal class RenviRenImageComboBoxInterpreter : ImageComboBoxInterpreter
    {
        public override object CreateUIComponent()
        {
            return new ImageComboBoxControl(new RenviRenMaterialButton());
        }
    }
}

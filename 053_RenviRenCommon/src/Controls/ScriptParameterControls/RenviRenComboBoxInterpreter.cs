/*
 * Keeps all of ComboBoxInterpreter's behaviour but creates a DotNetBar ComboBoxEx in DropDownList
 * style, so users can only pick listed entries and cannot type free text.
 */
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using Welnevan.ProductConfigurator.GUI;
using Welnevan.ProductConfigurator.GUI.GuiComponents;
using Welnevan.ProductConfigurator.GUI.WinForm;
using Welnevan.RubyScripting;

namespace RenviRen.Common.Controls.ScriptParameterControls
{
    internal class RenviRenComboBoxInterpreter : ComboBoxInterpreter
    {
        public override object CreateUIComponent()
        {
            return new ComboBoxEx { DropDownStyle = ComboBoxStyle.DropDownList };
        }
    }
}

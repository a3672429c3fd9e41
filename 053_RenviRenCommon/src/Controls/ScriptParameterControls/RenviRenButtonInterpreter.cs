/*
 * Supplies a DotNetBar ButtonX as the screen control for a button entry, and leaves all
 * configuration to the base interpreter.
 */
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Welnevan.ProductConfigurator.GUI;
using Welnevan.ProductConfigurator.GUI.GuiComponents;
using Welnevan.ProductConfigurator.GUI.WinForm;

namespace RenviRen.Common.Controls.ScriptParameterControls
{
    internal class RenviRenButtonInterpreter : ScreenComponentInterpreter
    {
        public override object CreateUIComponent()
        {
            return new ButtonX();
        }
    }
}

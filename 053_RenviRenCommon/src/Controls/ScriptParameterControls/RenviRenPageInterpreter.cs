/*
 * Keeps PageInterpreter's behaviour but uses a DotNetBar PanelEx as the container control for a
 * page.
 */
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Welnevan.ProductConfigurator.GUI;
using Welnevan.ProductConfigurator.GUI.GuiComponents;
using Welnevan.ProductConfigurator.GUI.WinForm;

namespace RenviRen.Common.Controls.ScriptParameterControls
{
    internal class RenviRenPageInterpreter : PageInterpreter
    {
        public override object CreateUIComponent()
        {
            return new PanelEx();
        }
    }
}

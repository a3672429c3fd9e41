/*
 * Reuses the input field configuration and creates the control with both flags false, unlike the
 * input field (true, false) and the integer field (false, true).
 */
using System.Windows.Forms;
using Welnevan.ProductConfigurator.GUI.GuiComponents;
using Welnevan.ProductConfigurator.GUI.WinForm.Controls;
using Welnevan.RubyScripting.Typing;

namespace Welnevan.ProductConfigurator.GUI.WinForm
{
    public class NumberFieldInterpreter : InputFieldInterpreter
    {
        public override object CreateUIComponent()
        {
            return new InputFieldControl(false, false);
        }
    }
}

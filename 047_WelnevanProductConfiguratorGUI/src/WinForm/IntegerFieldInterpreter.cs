/*
 * Reuses the input field configuration, but creates the control with the flag pair (false, true)
 * instead of (true, false).
 */
using Welnevan.ProductConfigurator.GUI.GuiComponents;
using Welnevan.ProductConfigurator.GUI.WinForm.Controls;
using Welnevan.RubyScripting.Typing;

namespace Welnevan.ProductConfigurator.GUI.WinForm
{
    class IntegerFieldInterpreter : InputFieldInterpreter
    {
        public override object CreateUIComponent()
        {
            return new InputFieldControl(false, true);
        }
    }
}

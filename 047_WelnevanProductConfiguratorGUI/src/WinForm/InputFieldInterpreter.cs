/*
 * Creates an input field control for a parameter and shows the parameter's current value. Each new
 * value is written back and the product is updated.
 */
using Welnevan.ProductConfigurator.GUI.GuiComponents;
using Welnevan.ProductConfigurator.GUI.WinForm.Controls;

namespace Welnevan.ProductConfigurator.GUI.WinForm
{
    public class InputFieldInterpreter : ScreenComponentInterpreter
    {
        public override object CreateUIComponent()
        {
            // The constructor flags choose the field's kind; subclasses override only this
            // factory, with other flag pairs.
            return new InputFieldControl(true, false);
        }

        public override void ConfigureUIComponent(object component, GuiObject guiObject, IProductUpdateManager productGuiManager)
        {
            base.ConfigureUIComponent(component, guiObject, productGuiManager);
            var inputField = component as InputFieldControl;
            var guiInputField = guiObject as ParameterComponent;
            // The initial value is assigned before subscribing, so any change event it raises is
            // not seen by the handler.
            inputField.Value = guiInputField.ParameterValue;
            inputField.ValueChanged += e => ChangeParameterAndUpdate(guiInputField, e.Value, productGuiManager);
        }
    }
}

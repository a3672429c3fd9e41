/*
 * Creates a DotNetBar Slider for a slider GUI object and applies the base configuration. It then
 * sets fixed label and tooltip text, a label above the track, and the range, step and value from
 * that object. Each later value change is written back to the product.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Welnevan.ProductConfigurator.GUI;
using Welnevan.ProductConfigurator.GUI.GuiComponents;
using Welnevan.ProductConfigurator.GUI.WinForm;
using Slider = DevComponents.DotNetBar.Controls.Slider;

namespace RenviRen.Common.Controls.ScriptParameterControls
{
    internal class RenviRenSliderInterpreter : ScreenComponentInterpreter
    {
        public override object CreateUIComponent()
        {
            return new Slider();
        }

        public override void ConfigureUIComponent(object component, GuiObject guiObject, IProductUpdateManager productGuiManager)
        {
            base.ConfigureUIComponent(component, guiObject, productGuiManager);
            var guiSlider = guiObject as Welnevan.ProductConfigurator.GUI.GuiComponents.Slider;
            var control = component as Slider;
            control.TrackMarker = true;
            control.Text = "dark knight";
            control.EnableMarkup = true;
            control.LabelVisible = true;
            control.IncreaseTooltip = "rise";
            control.DecreaseTooltip = "fall";
            // The int casts on the GUI object's bounds and step drop any fractional part when
            // those values are not whole numbers.
            control.Minimum = (int)guiSlider.Min;
            control.Maximum = (int)guiSlider.Max;
            control.Step = (int)guiSlider.StepSize;
            control.Value = Convert.ToInt32(guiSlider.ParameterValue);
            control.LabelPosition = eSliderLabelPosition.Top;

            // The handler is attached after Value is set, so the initial value is not written back
            // as a change.
            control.ValueChanged += (s, e) => GuiObjectInterpreter.ChangeParameterAndUpdate(guiSlider, control.Value, productGuiManager);
        }
    }
}

/*
 * Shared base for positioned screen components. After the base configuration it places the control
 * at the GUI object's X and Y. It applies width and height only when they are positive.
 */
using System.Drawing;
using System.Windows.Forms;
using Welnevan.ProductConfigurator.GUI.GuiComponents;

namespace Welnevan.ProductConfigurator.GUI.WinForm
{
    public abstract class ScreenComponentInterpreter : WinformsGuiObjectInterpreter
    {
        public override void ConfigureUIComponent(object component, GuiObject guiObject, IProductUpdateManager productGuiManager)
        {
            base.ConfigureUIComponent(component, guiObject, productGuiManager);
            // Both casts assume the component is a Control and the GUI object is a
            // ScreenComponent.
            var control= component as Control;
            var screenComponent = guiObject as ScreenComponent;

            control.Location = new Point(screenComponent.X, screenComponent.Y);
            if (screenComponent.X > 0) { control.Location = new Point(screenComponent.X , control.Location.Y); }
            if (screenComponent.Y > 0) { control.Location = new Point(control.Location.X, screenComponent.Y); }
            // A zero or negative width or height keeps the control's own size, so Width 0 with
            // Height 40 changes only the height.
            if (screenComponent.Width > 0) { control.Width = screenComponent.Width; }
            if (screenComponent.Height > 0) { control.Height = screenComponent.Height; }
        }
    }
}

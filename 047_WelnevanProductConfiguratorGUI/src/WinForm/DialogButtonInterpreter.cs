/*
 * Creates a button that opens a dialog form modally. The form arrives as the button's child and is
 * kept in a field. On click it is shown at a screen position mapped from the button's parent.
 */
using System.Windows.Forms;
using Welnevan.ProductConfigurator.GUI.GuiComponents;
using Button = System.Windows.Forms.Button;

namespace Welnevan.ProductConfigurator.GUI.WinForm
{
    public class DialogButtonInterpreter : ScreenComponentInterpreter
    {
        /// <summary>
        /// Only the most recently added form is kept.
        /// </summary>
        private Form _dialogPanel;
        public override object CreateUIComponent()
        {
            return new Button();
        }
        public override void ConfigureUIComponent(object component, GuiObject guiObject, IProductUpdateManager productGuiManager)
        {
            base.ConfigureUIComponent(component, guiObject, productGuiManager);
            var pb = guiObject as DialogButton;
            (component as Control).Click += (s,e) => ShowDialog();
            (component as Control).Text = pb.Text;
        }
        public override void AddChildToContainer(object containerComponent, object childComponent)
        {
            _dialogPanel = childComponent as Form;
            // The button is stored in the form's Tag so ShowDialog can reach its parent.
            _dialogPanel.Tag = containerComponent;
        }
        private void ShowDialog()
        {
            var parent = ((Control)_dialogPanel.Tag).Parent;
            var location = _dialogPanel.Location;

            // The stored location is relative to the button's parent. It is converted to screen
            // coordinates for the modal display, then restored after the dialog closes, so the
            // next click converts from the same relative point again.
            _dialogPanel.Location = parent.PointToScreen(_dialogPanel.Location);
            _dialogPanel.ShowDialog();
            _dialogPanel.Location = location;
        }
    }
}

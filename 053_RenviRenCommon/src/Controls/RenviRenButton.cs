/*
 * Adapts a DotNetBar ButtonX to the configurator's IButtonControl interface. Every property reads
 * and writes straight through to the wrapped button, and Control exposes that button itself so
 * callers can place it in their own layout.
 */
namespace RenviRen.Common.Controls
{
    public class RenviRenButton : Welnevan.ProductConfigurator.GUI.WinForm.Controls.IButtonControl
    {
        /// <summary>
        /// Created with the wrapper and docked to fill its parent, with image and text both aligned
        /// to the left.
        /// </summary>
        private DevComponents.DotNetBar.ButtonX _button = new DevComponents.DotNetBar.ButtonX
        {
            Dock = System.Windows.Forms.DockStyle.Fill,
            TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left,
            ImagePosition = DevComponents.DotNetBar.eImagePosition.Left,
            ImageTextSpacing = 3
        };

        public System.Drawing.Image Image
        {
            get { return _button.Image; }
            set { _button.Image = value; }
        }

        public System.Windows.Forms.Padding Padding
        {
            get { return _button.Padding; }
            set { _button.Padding = value; }
        }

        public string Text
        {
            get { return _button.Text; }
            set { _button.Text = value; }
        }

        /// <summary>
        /// Maps the interface's ToolTipText onto ButtonX's Tooltip property.
        /// </summary>
        public string ToolTipText
        {
            get { return _button.Tooltip; }
            set { _button.Tooltip = value; }
        }

        public System.Drawing.Font Font
        {
            get { return _button.Font; }
            set { _button.Font = value; }
        }

        public System.Windows.Forms.Control Control
        {
            get { return _button; }
        }
    }
}

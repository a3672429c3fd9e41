/*
 * Adapts a single DotNetBar ButtonX to the product configurator's IButtonControl interface, which
 * the image and material combo box interpreters pass into their controls. Each property reads and
 * writes the wrapped button directly, and ToolTipText maps onto ButtonX.Tooltip. Control exposes
 * the button itself so the host can place it.
 */
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Welnevan.ProductConfigurator.GUI.WinForm.Controls;
using IButtonControl = Welnevan.ProductConfigurator.GUI.WinForm.Controls.IButtonControl;

namespace RenviRen.Common.Controls.ScriptParameterControls
{
    public class RenviRenMaterialButton : IButtonControl
    {
        /// <summary>
        /// Created once per instance and never replaced, so the Control handed to the host and the
        /// button the setters change are the same object. It fills its parent and puts the image
        /// left of left-aligned text with a spacing of 3.
        /// </summary>
        private ButtonX _button = new ButtonX
        {
            Dock = DockStyle.Fill,
            TextAlignment = eButtonTextAlignment.Left,
            ImagePosition = eImagePosition.Left,
            ImageTextSpacing = 3
        };

        public Image Image
        {
            get
            {
                return _button.Image;
            }

            set
            {
                _button.Image = value;
            }
        }

        public Padding Padding
        {
            get
            {
                return _button.Padding;
            }
            set
            {
                _button.Padding = value;
            }
        }

        public string Text
        {
            get
            {
                return _button.Text;
            }
            set
            {
                _button.Text = value;
            }
        }

        public string ToolTipText
        {
            get
            {
                return _button.Tooltip;
            }
            set
            {
                _button.Tooltip = value;
            }
        }

        public Font Font
        {
            get
            {
                return _button.Font;
            }
            set
            {
                _button.Font = value;
            }
        }

        public Control Control
        {
            get
            {
                return _button;
            }
        }
    }
}

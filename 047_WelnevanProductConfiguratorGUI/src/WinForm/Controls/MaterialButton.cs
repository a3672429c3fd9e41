/*
 * Wraps one Windows Forms Button and passes Image, Padding, Text and Font straight through to it.
 * The tooltip lives in a separate ToolTip component tied to that button. Control hands out the
 * button itself, so a host such as ComboBoxX can dock it and handle its Click.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Welnevan.ProductConfigurator.GUI.WinForm.Controls
{
    /// <summary>
    /// The button of the picker controls: a Windows Forms button that fills its host, with the
    /// image left of the left-aligned text.
    /// </summary>
    public class MaterialButton : IButtonControl
    {
        private readonly Button _button = new Button
        {
            Dock = DockStyle.Fill,
            TextAlign = ContentAlignment.MiddleLeft,
            ImageAlign = ContentAlignment.MiddleLeft,
            TextImageRelation = TextImageRelation.ImageBeforeText
        };

        /// <summary>
        /// ToolTipText reads the text back from this component for the button and writes it there,
        /// so no separate field has to be kept in step.
        /// </summary>
        private readonly ToolTip _toolTip = new ToolTip();

        public Image Image
        {
            get { return _button.Image; }
            set { _button.Image = value; }
        }

        public Padding Padding
        {
            get { return _button.Padding; }
            set { _button.Padding = value; }
        }

        public string Text
        {
            get { return _button.Text; }
            set { _button.Text = value; }
        }

        public string ToolTipText
        {
            get { return _toolTip.GetToolTip(_button); }
            set { _toolTip.SetToolTip(_button, value); }
        }

        public Font Font
        {
            get { return _button.Font; }
            set { _button.Font = value; }
        }

        /// <summary>
        /// This is the wrapped button itself, so layout and handlers that a host sets on it act on
        /// the button that is shown.
        /// </summary>
        public Control Control
        {
            get { return _button; }
        }
    }
}

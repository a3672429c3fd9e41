/*
 * Borderless popup that reads a distance and a direction, offering left/right for horizontal moves
 * or up/down otherwise. Typing in the text box reparses the value and calls PreviewRequested with
 * the stored orientation. Hovering a direction button previews that direction. Clicking a button,
 * pressing the arrow key of a visible button, or pressing Enter with a checked button sets
 * Orientation and DialogResult to OK. The caller then reads Value and Orientation.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Framework3D;

namespace FwkEditor3D.Forms.Dimensions
{
    public partial class SimpleValueMoveForm : AbstractDimensionForm
    {
        /// <summary>
        /// Must be assigned before the text box or a direction button raises events, because
        /// tb_value_TextChanged and btn_MouseEnter invoke it directly.
        /// </summary>
        public Action<double, Framework3D.EOrientation> PreviewRequested;
        public Framework3D.EOrientation Orientation { get; private set; }
        public SimpleValueMoveForm(bool horizontalMove, Rectangle parentRect) : base(parentRect)
        {
            this.InitializeComponent();

            // The unused pair is hidden so the arrow-key checks in ProcessCmdKey skip it. The
            // starting button is checked so that Enter has a direction even before any click.
            if (horizontalMove)
            {
                this.btn_down.Visible = false;
                this.btn_up.Visible = false;
                this.btn_left.Visible = true;
                this.btn_right.Visible = true;
                this.btn_left.Checked = true;
                Orientation = EOrientation.Left;
            }
            else
            {
                this.btn_down.Visible = true;
                this.btn_up.Visible = true;
                this.btn_left.Visible = false;
                this.btn_right.Visible = false;
                this.btn_up.Checked = true;
                Orientation = EOrientation.Up;
            }
            Value = 0;
        }
        protected override void UpdateLabels()
        {
            try
            {
                // An empty or non-numeric entry such as "abc" makes the parse throw, and the catch
                // sets Value to 0, so the following preview sends 0.
                float d = float.Parse(tb_value.Text);
                Value = d;
            }
            catch
            {
                Value = 0;
            }
        }        
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            bool accept = false;
            // Arrow keys act only for a visible, enabled button, so in a horizontal popup Up and
            // Down are not handled here.
            switch (keyData)
            {
                case Keys.Up:
                    if (btn_up.Enabled && btn_up.Visible)
                    {
                        accept = ValidateButton(EOrientation.Up);
                        keyEnter = true;
                    }
                    break;
                case Keys.Left:
                    if (btn_left.Enabled && btn_left.Visible)
                    {
                        accept = ValidateButton(EOrientation.Left);
                        keyEnter = true;
                    }
                    break;
                case Keys.Down:
                    if (btn_down.Enabled && btn_down.Visible)
                    {
                        accept = ValidateButton(EOrientation.Down);
                        keyEnter = true;
                    }
                    break;
                case Keys.Right:
                    if (btn_right.Enabled && btn_right.Visible)
                    {
                        accept = ValidateButton(EOrientation.Right);
                        keyEnter = true;
                    }
                    break;
                case Keys.Enter:
                    // Enter takes the checked direction button, which is the one checked in the
                    // constructor unless a click has changed it.
                    var checkedButton = this.flowLayoutPanel1.Controls.OfType<RadioButton>().FirstOrDefault(r => r.Checked);
                    if (checkedButton != null)
                    {
                        accept = ValidateButton((EOrientation)checkedButton.Tag);
                        keyEnter = true;
                    }
                    break;
            }

            // The base handler still runs for every key. The result is true if either this form or
            // the base handled the key.
            bool mess = base.ProcessCmdKey(ref msg, keyData);
            return accept | mess;
        }
        bool ValidateButton(EOrientation direction)
        {
            this.Orientation = direction;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;

            return true;
        }
        
        private void btn_Click(object sender, EventArgs e)
        {
            ValidateButton((EOrientation)((sender as RadioButton).Tag));            
        }

        private void btn_MouseEnter(object sender, EventArgs e)
        {
            // Hovering previews the current value in the hovered direction without changing
            // Orientation.
            var orientation = (EOrientation)((sender as RadioButton).Tag);
            PreviewRequested((double)Value, orientation);

            this.keyEnter = true;
        }

        private void btn_MouseLeave(object sender, EventArgs e)
        {
            this.keyEnter = false;
        }

        private void tb_value_TextChanged(object sender, EventArgs e)
        {
            this.UpdateLabels();
            // The preview uses the stored Orientation, the one set in the constructor or by the
            // last validation, not a hovered direction.
            PreviewRequested((double)this.Value, this.Orientation);
        }
    }
}

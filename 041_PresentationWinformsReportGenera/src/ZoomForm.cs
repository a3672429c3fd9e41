/*
 * A small fixed dialog built in code around one NumericUpDown. Callers use only the static
 * ShowDialog, which creates and disposes the form and copies the value back only on OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Presentation.Winforms.ReportGenerator
{
    /// <summary>
    /// Asks for a zoom in percent, from 10 to 400.
    /// </summary>
    public class ZoomForm : Form
    {
        private readonly NumericUpDown _zoom = new NumericUpDown { Minimum = 10, Maximum = 400, Increment = 10, Left = 12, Top = 12, Width = 80 };

        private ZoomForm(int value)
        {
            Text = "Zoom";
            ClientSize = new Size(200, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            // Setting a NumericUpDown value outside its range throws, so the given zoom is clamped
            // first: 5 becomes 10 and 1000 becomes 400.
            _zoom.Value = System.Math.Max(_zoom.Minimum, System.Math.Min(_zoom.Maximum, value));
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 12, Top = 45 };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 100, Top = 45 };
            Controls.AddRange(new Control[] { _zoom, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Shows the zoom given; on OK gives back the zoom chosen and returns true.
        /// </summary>
        public static bool ShowDialog(ref int value, IWin32Window owner)
        {
            using (ZoomForm form = new ZoomForm(value))
            {
                // On Cancel or close, the caller's value stays as it was, even if it was clamped
                // for display.
                if (form.ShowDialog(owner) != DialogResult.OK)
                    return false;
                value = (int)form._zoom.Value;
                return true;
            }
        }
    }
}

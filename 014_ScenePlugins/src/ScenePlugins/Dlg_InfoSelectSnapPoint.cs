using System.Drawing;
using System.Windows.Forms;

namespace ScenePlugins
{
    /// <summary>
    /// Asks whether the moved object is to be connected to the selected snap point: Yes or No.
    /// </summary>
    public class Dlg_InfoSelectSnapPoint : Form
    {
        public Dlg_InfoSelectSnapPoint()
        {
            var label = new Label { Text = "__Connect the object to the selected snap point?", AutoSize = true, Location = new Point(12, 15) };
            var yes = new Button { Text = "__Yes", DialogResult = DialogResult.Yes, Location = new Point(120, 50) };
            var no = new Button { Text = "__No", DialogResult = DialogResult.No, Location = new Point(205, 50) };
            Controls.Add(label);
            Controls.Add(yes);
            Controls.Add(no);
            AcceptButton = yes;
            CancelButton = no;
            Text = "__Snap point";
            ClientSize = new Size(292, 85);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
        }
    }
}

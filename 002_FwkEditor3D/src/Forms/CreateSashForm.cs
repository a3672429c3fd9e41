/*
 * Collects three numbers from the user: a sash count and a width and height. The three properties
 * read and write NumericUpDown fields that AddField builds inside InitializeComponent. OK and
 * Cancel each set a DialogResult, so a caller that opens the form with ShowDialog reads the
 * properties only after the result is OK.
 */
using System.Windows.Forms;

namespace FwkEditor3D.Forms
{
    /// <summary>
    /// Asks for the sashes that replace the wireframe: how many, side by side, and the width and
    /// height of each (mm).
    /// </summary>
    public class CreateSashForm : Form
    {
        private NumericUpDown nud_count;
        private NumericUpDown nud_width;
        private NumericUpDown nud_height;
        private Button bt_OK;
        private Button bt_Cancel;

        public CreateSashForm()
        {
            InitializeComponent();
        }

        public int SashCount
        {
            get { return (int)nud_count.Value; }
            // NumericUpDown throws ArgumentOutOfRangeException for a value outside 1..100000, so
            // callers must clamp before setting.
            set { nud_count.Value = value; }
        }

        public double SashWidth
        {
            get { return (double)nud_width.Value; }
            set { nud_width.Value = (decimal)value; }
        }

        public double SashHeight
        {
            get { return (double)nud_height.Value; }
            set { nud_height.Value = (decimal)value; }
        }

        /// <summary>
        /// Each row sits 28 px below the last, with the field 3 px above its label. For row 2 that
        /// puts the label at y 71 and the field at y 68. Minimum and Maximum are set before Value
        /// so that the starting 1000 is already in range when it is assigned.
        /// </summary>
        private NumericUpDown AddField(string caption, int row, decimal minimum, decimal value)
        {
            Label label = new Label();
            label.Text = caption;
            label.Location = new System.Drawing.Point(12, 15 + row * 28);
            label.AutoSize = true;
            NumericUpDown field = new NumericUpDown();
            field.Location = new System.Drawing.Point(110, 12 + row * 28);
            field.Size = new System.Drawing.Size(100, 20);
            field.Minimum = minimum;
            field.Maximum = 100000;
            field.Value = value;
            Controls.Add(label);
            Controls.Add(field);
            return field;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.nud_count = AddField("Sashes", 0, 1, 1);
            this.nud_width = AddField("Width", 1, 1, 1000);
            this.nud_height = AddField("Height", 2, 1, 1000);
            this.bt_OK = new Button();
            this.bt_Cancel = new Button();
            this.bt_OK.DialogResult = DialogResult.OK;
            this.bt_OK.Location = new System.Drawing.Point(54, 96);
            this.bt_OK.Size = new System.Drawing.Size(75, 23);
            this.bt_OK.Text = "OK";
            this.bt_Cancel.DialogResult = DialogResult.Cancel;
            this.bt_Cancel.Location = new System.Drawing.Point(135, 96);
            this.bt_Cancel.Size = new System.Drawing.Size(75, 23);
            this.bt_Cancel.Text = "Cancel";
            this.AcceptButton = this.bt_OK;
            this.CancelButton = this.bt_Cancel;
            this.ClientSize = new System.Drawing.Size(222, 131);
            this.Controls.Add(this.bt_OK);
            this.Controls.Add(this.bt_Cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateSashForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Create sash";
            this.ResumeLayout(false);
        }
    }
}

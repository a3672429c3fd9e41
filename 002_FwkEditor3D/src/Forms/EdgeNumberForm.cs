/*
 * Asks for one whole number from 1 to 1000. Number returns it as an int, and setting a value
 * outside that range throws. Enter and Escape act as OK and Cancel.
 */
using System.Windows.Forms;

namespace FwkEditor3D.Forms
{
    /// <summary>
    /// Asks for the number of an edge end at its node (counted from 1).
    /// </summary>
    public class EdgeNumberForm : Form
    {
        private NumericUpDown nud_number;
        private Button bt_OK;
        private Button bt_Cancel;

        public EdgeNumberForm()
        {
            InitializeComponent();
        }

        public int Number
        {
            get { return (int)nud_number.Value; }
            set { nud_number.Value = value; }
        }

        private void InitializeComponent()
        {
            this.nud_number = new NumericUpDown();
            this.bt_OK = new Button();
            this.bt_Cancel = new Button();
            this.SuspendLayout();
            this.nud_number.Location = new System.Drawing.Point(12, 12);
            this.nud_number.Minimum = 1;
            this.nud_number.Maximum = 1000;
            this.nud_number.Size = new System.Drawing.Size(156, 20);
            this.bt_OK.DialogResult = DialogResult.OK;
            this.bt_OK.Location = new System.Drawing.Point(12, 40);
            this.bt_OK.Size = new System.Drawing.Size(75, 23);
            this.bt_OK.Text = "OK";
            this.bt_Cancel.DialogResult = DialogResult.Cancel;
            this.bt_Cancel.Location = new System.Drawing.Point(93, 40);
            this.bt_Cancel.Size = new System.Drawing.Size(75, 23);
            this.bt_Cancel.Text = "Cancel";
            this.AcceptButton = this.bt_OK;
            this.CancelButton = this.bt_Cancel;
            this.ClientSize = new System.Drawing.Size(180, 75);
            this.Controls.Add(this.nud_number);
            this.Controls.Add(this.bt_OK);
            this.Controls.Add(this.bt_Cancel);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "EdgeNumberForm";
            this.ShowInTaskbar = false;
            this.Text = "Edge number";
            this.ResumeLayout(false);
        }
    }
}

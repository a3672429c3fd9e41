/*
 * Edits the order-number settings held in a native configuration reached through a pointer. The
 * constructor reads the prefix, next number and digit count through Module1 accessors into the
 * controls. OnOkClicked writes the three values back through the matching setters, so Cancel
 * changes nothing. The pointer is kept and used again at OK, so it must stay valid while the
 * dialog is open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velranex
{
    /// <summary>
    /// The general options of the order numbers: their prefix, the next number and how many digits
    /// it has. OK writes them to the configuration.
    /// </summary>
    public class Dlg_WF_OptionGeneral : Form
    {
        /// <summary>
        /// Set once in the constructor; the OK handler writes through it.
        /// </summary>
        private readonly unsafe HP_OrderNumberConfig* m_pConfig;
        private TableLayoutPanel tlpOptions;
        private Label lPrefix;
        private Label lNextNumber;
        private Label lDigits;
        private TextBox tbPrefix;
        private NumericUpDown nudNextNumber;
        private NumericUpDown nudDigits;
        private FlowLayoutPanel flpButtons;
        private Button btnOK;
        private Button btnCancel;

        public unsafe Dlg_WF_OptionGeneral(HN_Manager manager, HP_OrderNumberConfig* config)
        {
            m_pConfig = config;
            InitializeComponent();
            using (HN_Translation tr = new HN_Translation("WF_OPTGEN"))
            {
                Text = tr.TransStatic(0, Text);
                lPrefix.Text = tr.TransStatic(1, lPrefix.Text);
                lNextNumber.Text = tr.TransStatic(2, lNextNumber.Text);
                lDigits.Text = tr.TransStatic(3, lDigits.Text);
                btnOK.Text = tr.TransDefButton(1, btnOK.Text);
                btnCancel.Text = tr.TransDefButton(2, btnCancel.Text);
            }
            // A null prefix is shown as an empty box.
            tbPrefix.Text = global::Module1.OrderNumberConfig_Prefix(config) ?? "";
            // NumericUpDown.Value throws outside Minimum..Maximum, so the stored value is clamped
            // first. With the default Minimum of 0, a stored -5 shows as 0. The digits box below
            // has Maximum 20, so a stored 25 shows as 20.
            nudNextNumber.Value = Math.Max(nudNextNumber.Minimum, Math.Min(nudNextNumber.Maximum, global::Module1.OrderNumberConfig_NextNumber(config)));
            nudDigits.Value = Math.Max(nudDigits.Minimum, Math.Min(nudDigits.Maximum, global::Module1.OrderNumberConfig_Digits(config)));
        }

        private void InitializeComponent()
        {
            this.tlpOptions = new TableLayoutPanel();
            this.lPrefix = new Label();
            this.lNextNumber = new Label();
            this.lDigits = new Label();
            this.tbPrefix = new TextBox();
            this.nudNextNumber = new NumericUpDown();
            this.nudDigits = new NumericUpDown();
            this.flpButtons = new FlowLayoutPanel();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lPrefix.Text = "__Prefix";
            this.lPrefix.AutoSize = true;
            this.lNextNumber.Text = "__Next number";
            this.lNextNumber.AutoSize = true;
            this.lDigits.Text = "__Digits";
            this.lDigits.AutoSize = true;
            this.nudNextNumber.Maximum = int.MaxValue;
            this.nudDigits.Maximum = 20;
            this.tlpOptions.Dock = DockStyle.Fill;
            this.tlpOptions.ColumnCount = 2;
            this.tlpOptions.Controls.Add(this.lPrefix, 0, 0);
            this.tlpOptions.Controls.Add(this.tbPrefix, 1, 0);
            this.tlpOptions.Controls.Add(this.lNextNumber, 0, 1);
            this.tlpOptions.Controls.Add(this.nudNextNumber, 1, 1);
            this.tlpOptions.Controls.Add(this.lDigits, 0, 2);
            this.tlpOptions.Controls.Add(this.nudDigits, 1, 2);
            this.btnOK.Text = "__OK";
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Click += new EventHandler(this.OnOkClicked);
            this.btnCancel.Text = "__Cancel";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.flpButtons.Dock = DockStyle.Bottom;
            this.flpButtons.AutoSize = true;
            this.flpButtons.FlowDirection = FlowDirection.RightToLeft;
            this.flpButtons.Controls.Add(this.btnCancel);
            this.flpButtons.Controls.Add(this.btnOK);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(320, 140);
            this.Controls.Add(this.tlpOptions);
            this.Controls.Add(this.flpButtons);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Dlg_WF_OptionGeneral";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "__General options";
            this.ResumeLayout(false);
        }

        private unsafe void OnOkClicked(object sender, EventArgs e)
        {
            global::Module1.OrderNumberConfig_SetPrefix(m_pConfig, tbPrefix.Text);
            // Maximum is int.MaxValue, so the decimal always fits the cast to int.
            global::Module1.OrderNumberConfig_SetNextNumber(m_pConfig, (int)nudNextNumber.Value);
            global::Module1.OrderNumberConfig_SetDigits(m_pConfig, (int)nudDigits.Value);
        }
    }
}

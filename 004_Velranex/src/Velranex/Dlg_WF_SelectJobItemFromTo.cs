/*
 * Shows a dialog that asks for a "from" and a "to" item number as text and exposes them through
 * the From and To properties. Pressing Ok sets DialogResult.Yes. The FormClosing handler then
 * checks both fields and keeps the form open if either is rejected. Both fields start as "1" and
 * accept at most 10 characters.
 */
namespace Velranex
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.ExceptionServices;
    using System.Windows.Forms;

    public class Dlg_WF_SelectJobItemFromTo : Form
    {
        private IContainer  components;
        private Label       LB_From;
        private Label       LB_To;
        private TextBox     E_From;
        private TextBox     E_To;
        private Panel       PLN_Options;
        private Button             BT_Cancel;
        private Button             BT_Ok;
        private Panel              panel1;

        /// <summary>
        /// The check runs only for the Ok result, so Cancel closes the form without checking. The
        /// || stops early: if To fails, From is not checked, and the user sees the item-number
        /// warning followed by the general error message.
        /// </summary>
        void Dlg_WF_SelectJobItemFromTo_FormClosing(object sender, FormClosingEventArgs e)
        {
            HN_Translation HN_Translation = new HN_Translation("WF_SELITEM");
            if (base.DialogResult == DialogResult.Yes)
            {
                if (this.VerifyNumber(this.E_To.Text) || this.VerifyNumber(this.E_From.Text))
                {
                    MessageBox.Show(HN_Translation.TransStatic(0, "__Invalid or incomplete entry!"), HN_Translation.TransStatic(1, "__Error"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    e.Cancel = true;
                }
            }
            if (HN_Translation != null)
            {
                HN_Translation.Dispose();
            }
        }

        /// <summary>
        /// This handler is wired to Activated, so focus and selection return to From each time the
        /// form is reactivated.
        /// </summary>
        void Dlg_WF_SelectJobItemFromTo_Load(object sender, EventArgs e)
        {
            this.E_From.Focus();
            this.E_From.SelectAll();
        }

        /// <summary>
        /// Returns true when the entry is rejected, after showing its own warning. An empty string
        /// fails, and so does any string with a listed character, such as "12.5" or "A 1". "A12"
        /// passes.
        /// </summary>
        bool VerifyNumber(string aNumber)
        {
            char[] different = new char[] { '?', '*', '\\', '.', ',', ';', ':', '|', '[', ']', '<', '>', '=', '+', '^', '@', '/', ' ' };
            if ((aNumber.IndexOfAny(different) < 0) && (aNumber.Length != 0))
            {
                return false;
            }
            HN_Translation HN_TranslationA = new HN_Translation("WU_JOBITEM");
            MessageBox.Show(HN_TranslationA.TransStatic(0x2c, "__Invalid item number"), HN_TranslationA.TransStatic(0x27, "__Error"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            if (HN_TranslationA != null)
            {
                HN_TranslationA.Dispose();
            }
            return true;
        }

        public string From
        {
            get
            {
                return this.E_From.Text;
            }
        }

        public string To
        {
            get
            {
                return this.E_To.Text;
            }
        }

        void ReleaseUnmanaged()
        {
        }

        void ReleaseManaged()
        {
            if (this.components != null)
            {
                this.components.Dispose();
            }
            this.ReleaseUnmanaged();
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // The return inside try still runs the finally, so base.Dispose(true) runs and the
            // branch below is skipped.
            if (disposing)
            {
                try
                {
                    this.ReleaseManaged();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            try
            {
                this.ReleaseUnmanaged();
            }
            finally
            {
                base.Dispose(false);
            }
        }

        void InitializeComponent()
        {
            this.LB_From = new Label();
            this.LB_To = new Label();
            this.E_From = new TextBox();
            this.E_To = new TextBox();
            this.PLN_Options = new Panel();
            this.BT_Cancel = new Button();
            this.BT_Ok = new Button();
            this.panel1 = new Panel();
            this.PLN_Options.SuspendLayout();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            this.LB_From.AutoSize = true;
            this.LB_From.ForeColor = SystemColors.WindowText;
            this.LB_From.Location = new Point(0x22, 0x21);
            this.LB_From.Name = "LB_From";
            this.LB_From.Size = new Size(0x1e, 13);
            this.LB_From.TabIndex = 2;
            this.LB_From.Text = "From";
            this.LB_To.AutoSize = true;
            this.LB_To.ForeColor = SystemColors.WindowText;
            this.LB_To.Location = new Point(210, 33);
            this.LB_To.Name = "LB_To";
            this.LB_To.Size = new Size(20, 13);
            this.LB_To.TabIndex = 3;
            this.LB_To.Text = "To";
            this.E_From.AllowDrop = true;
            this.E_From.BackColor = SystemColors.Window;
            this.E_From.ForeColor = SystemColors.WindowText;
            this.E_From.Location = new Point(0x57, 30);
            this.E_From.MaxLength = 10;
            this.E_From.MinimumSize = new Size(4, 20);
            this.E_From.Name = "E_From";
            this.E_From.Size = new Size(0x45, 20);
            this.E_From.TabIndex = 0;
            this.E_From.Text = "1";
            this.E_From.WordWrap = false;
            this.E_To.AllowDrop = true;
            this.E_To.BackColor = SystemColors.Window;
            this.E_To.ForeColor = SystemColors.WindowText;
            this.E_To.Location = new Point(0x107, 30);
            this.E_To.MaxLength = 10;
            this.E_To.MinimumSize = new Size(4, 20);
            this.E_To.Name = "E_To";
            this.E_To.Size = new Size(0x45, 20);
            this.E_To.TabIndex = 1;
            this.E_To.Text = "1";
            this.E_To.WordWrap = false;
            this.PLN_Options.Controls.Add(this.panel1);
            this.PLN_Options.Controls.Add(this.E_To);
            this.PLN_Options.Controls.Add(this.LB_To);
            this.PLN_Options.Controls.Add(this.E_From);
            this.PLN_Options.Controls.Add(this.LB_From);
            this.PLN_Options.Dock = DockStyle.Fill;
            this.PLN_Options.Location = new Point(0, 0);
            this.PLN_Options.MinimumSize = new Size(0, 0x15);
            this.PLN_Options.Name = "PLN_Options";
            this.PLN_Options.Size = new Size(0x18a, 0x6c);
            this.PLN_Options.TabIndex = 0;
            this.BT_Cancel.AccessibleRole = AccessibleRole.PushButton;
            this.BT_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.BT_Cancel.BackColor = Color.Transparent;
            this.BT_Cancel.DialogResult = DialogResult.Cancel;
            this.BT_Cancel.Location = new Point(0x13c, 6);
            this.BT_Cancel.Name = "BT_Cancel";
            this.BT_Cancel.Size = new Size(0x4b, 0x17);
            this.BT_Cancel.TabIndex = 5;
            this.BT_Cancel.Text = "Cancel";
            this.BT_Cancel.UseVisualStyleBackColor = false;
            this.BT_Ok.AccessibleRole = AccessibleRole.PushButton;
            this.BT_Ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.BT_Ok.BackColor = Color.Transparent;
            this.BT_Ok.DialogResult = DialogResult.Yes;
            this.BT_Ok.Location = new Point(0xeb, 6);
            this.BT_Ok.Name = "BT_Ok";
            this.BT_Ok.Size = new Size(0x4b, 0x17);
            this.BT_Ok.TabIndex = 4;
            this.BT_Ok.Text = "Ok";
            this.BT_Ok.UseVisualStyleBackColor = false;
            this.panel1.BackColor = SystemColors.Control;
            this.panel1.Controls.Add(this.BT_Cancel);
            this.panel1.Controls.Add(this.BT_Ok);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 0x49);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x18a, 0x23);
            this.panel1.TabIndex = 6;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            base.ClientSize = new Size(0x18a, 0x6c);
            base.Controls.Add(this.PLN_Options);
            this.ForeColor = SystemColors.WindowText;
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.HelpButton = true;
            base.Name = "Dlg_WF_SelectJobItemFromTo";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Add marks";
            base.Activated += this.Dlg_WF_SelectJobItemFromTo_Load;
            base.FormClosing += this.Dlg_WF_SelectJobItemFromTo_FormClosing;
            this.PLN_Options.ResumeLayout(false);
            this.PLN_Options.PerformLayout();
            this.panel1.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}

/*
 * Shows a read-only text window whose title and text come either from a viewer or from a help
 * object through Module1. Both public constructors chain to the private one. Text beginning with
 * {\rtf is loaded as RTF, any other text as plain text, and null becomes empty. OK is both the
 * accept and the cancel button, so Enter and Escape both close the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velranex
{
    /// <summary>Shows a formatted text of the kernel (a message with details, or a help page) to read.</summary>
    public class Dlg_WF_RtfViewer : Form
    {
        private RichTextBox rtbText;
        private Button btnOK;
        private Panel pnlButtons;

        public unsafe Dlg_WF_RtfViewer(H_WinFormRtfViewer* viewer)
            : this(global::Module1.RtfViewer_Title(viewer), global::Module1.RtfViewer_Text(viewer))
        {
        }

        public unsafe Dlg_WF_RtfViewer(H_Help* help)
            : this(global::Module1.Help_Title(help), global::Module1.Help_Text(help))
        {
        }

        private Dlg_WF_RtfViewer(string title, string text)
        {
            InitializeComponent();
            Text = title ?? "";
            text = text ?? "";
            // An ordinal prefix test: "{\rtf1 ..." goes to Rtf, "Hello" goes to Text.
            if (text.StartsWith(@"{\rtf", StringComparison.Ordinal))
            {
                rtbText.Rtf = text;
            }
            else
            {
                rtbText.Text = text;
            }
            using (HN_Translation tr = new HN_Translation("WU_RTEDIT"))
            {
                btnOK.Text = tr.TransStatic(16, btnOK.Text);
            }
        }

        private void InitializeComponent()
        {
            this.rtbText = new RichTextBox();
            this.btnOK = new Button();
            this.pnlButtons = new Panel();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            this.rtbText.Name = "rtbText";
            this.rtbText.Dock = DockStyle.Fill;
            this.rtbText.ReadOnly = true;
            this.rtbText.BackColor = SystemColors.Window;
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "__OK";
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnOK.Location = new Point(510, 6);
            this.btnOK.Size = new Size(75, 23);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.Height = 35;
            this.pnlButtons.Controls.Add(this.btnOK);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnOK;
            this.ClientSize = new Size(600, 400);
            this.Controls.Add(this.rtbText);
            this.Controls.Add(this.pnlButtons);
            this.Name = "Dlg_WF_RtfViewer";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

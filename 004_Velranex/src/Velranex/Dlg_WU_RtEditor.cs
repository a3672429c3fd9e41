using System;
using System.Windows.Forms;

namespace Velranex
{
    /// <summary>
    /// Edits a formatted text (remarks, letters, language texts). The text comes from a native
    /// string of the kernel and goes back to it when saved.
    /// </summary>
    public class Dlg_WU_RtEditor : UserControl
    {
        private RichTextBox rtbText;
        private ToolStrip tsEditor;
        private ToolStripButton tsbBold;
        private ToolStripButton tsbItalic;
        private ToolStripButton tsbUnderline;
        private unsafe H_String* m_pText;

        public Dlg_WU_RtEditor()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.rtbText = new RichTextBox();
            this.tsEditor = new ToolStrip();
            this.tsbBold = new ToolStripButton();
            this.tsbItalic = new ToolStripButton();
            this.tsbUnderline = new ToolStripButton();
            this.tsEditor.SuspendLayout();
            this.SuspendLayout();
            this.rtbText.Name = "rtbText";
            this.rtbText.Dock = DockStyle.Fill;
            this.tsbBold.Name = "tsbBold";
            this.tsbBold.Text = "__B";
            this.tsbBold.Click += new EventHandler(this.OnStyleClicked);
            this.tsbItalic.Name = "tsbItalic";
            this.tsbItalic.Text = "__I";
            this.tsbItalic.Click += new EventHandler(this.OnStyleClicked);
            this.tsbUnderline.Name = "tsbUnderline";
            this.tsbUnderline.Text = "__U";
            this.tsbUnderline.Click += new EventHandler(this.OnStyleClicked);
            this.tsEditor.Name = "tsEditor";
            this.tsEditor.Items.AddRange(new ToolStripItem[] { this.tsbBold, this.tsbItalic, this.tsbUnderline });
            this.Controls.Add(this.rtbText);
            this.Controls.Add(this.tsEditor);
            this.Name = "Dlg_WU_RtEditor";
            this.tsEditor.ResumeLayout(false);
            this.tsEditor.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public HN_Manager Manager { get; set; }

        /// <summary>Shows the text; RTF is shown formatted, anything else as plain text.</summary>
        public unsafe void SetTexts(H_String* nativeText, string text)
        {
            m_pText = nativeText;
            text = text ?? "";
            if (text.StartsWith(@"{\rtf", StringComparison.Ordinal))
            {
                rtbText.Rtf = text;
            }
            else
            {
                rtbText.Text = text;
            }
        }

        /// <summary>Writes the text, formatted, back to the native string it came from.</summary>
        public unsafe void SaveTexts()
        {
            if (m_pText != null)
            {
                global::Module1.H_String_Set(m_pText, rtbText.Rtf);
            }
        }

        /// <summary>The number of lines of the text; 0 when it is empty.</summary>
        public int LinesNumber => rtbText.TextLength == 0 ? 0 : rtbText.Lines.Length;

        public string GetRemark()
        {
            return rtbText.Rtf;
        }

        public string GetRemarkWithoutRftFormat()
        {
            return rtbText.Text;
        }

        /// <summary>Hides the formatting bar, for a dialog that only shows the text.</summary>
        public void HideButtonEditor()
        {
            tsEditor.Visible = false;
        }

        private void OnStyleClicked(object sender, EventArgs e)
        {
            System.Drawing.FontStyle style = sender == tsbBold ? System.Drawing.FontStyle.Bold
                : sender == tsbItalic ? System.Drawing.FontStyle.Italic : System.Drawing.FontStyle.Underline;
            System.Drawing.Font font = rtbText.SelectionFont ?? rtbText.Font;
            rtbText.SelectionFont = new System.Drawing.Font(font, font.Style ^ style);
        }
    }
}

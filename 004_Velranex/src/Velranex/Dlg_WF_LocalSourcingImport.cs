/*
 * Builds a fixed-size dialog for a local sourcing import. It shows a read-only file path with a
 * selection button, ID code and description boxes, and a choice between replacing data and
 * deleting then replacing it. InitializeComponent creates and lays out the controls. The two
 * translation methods replace their captions with text from HN_Translation, looked up by numbers
 * matching each control's AccessibleDescription. The caller reads the outcome through isImportOK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using Velranex;

namespace Velranex
{
    /// <summary>
    /// Summary description for Dlg_WF_LocalSourcingImport.
    /// </summary>
    public partial class Dlg_WF_LocalSourcingImport : Form
    {
        /// <summary>
        /// Status value handed back unchanged by isImportOK.
        /// </summary>
        private int m_bImportOK;

        private System.Windows.Forms.Panel PNL_Buttons;
        private System.Windows.Forms.Panel PNL_Main;
        private System.Windows.Forms.Button BTN_Cancel;
        private System.Windows.Forms.Button BTN_OK;
        private System.Windows.Forms.GroupBox GRP_Options;
        private System.Windows.Forms.GroupBox GRP_FilePath;
        private System.Windows.Forms.GroupBox GRP_Information;
        private System.Windows.Forms.TextBox TXT_FilePath;
        private System.Windows.Forms.TextBox TXT_Description_Value;
        private System.Windows.Forms.TextBox TXT_IDCode_Value;
        private System.Windows.Forms.Label LBL_IDCode;
        private System.Windows.Forms.Label LBL_Description;
        private System.Windows.Forms.RadioButton RAD_Replace;
        private System.Windows.Forms.RadioButton RAD_DeleteReplace;
        private System.Windows.Forms.Button BTN_SelectFilePath;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The finally block makes base.Dispose run even if disposing components or
            // InternalDispose throws.
            try
            {
                // The component container, which owns toolTip1, is released only on an explicit
                // Dispose and not from a finalizer.
                if( disposing )
                {
                    if (components != null) 
                    {
                        components.Dispose();
                    }
                }
                // Runs whether or not disposing is true, after the components are released.
                InternalDispose();
            }
            finally
            {
                base.Dispose( disposing );
            }
        }

        private void InternalDispose()
        {
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        public void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dlg_WF_LocalSourcingImport));
            this.PNL_Buttons = new System.Windows.Forms.Panel();
            this.BTN_Cancel = new System.Windows.Forms.Button();
            this.BTN_OK = new System.Windows.Forms.Button();
            this.PNL_Main = new System.Windows.Forms.Panel();
            this.GRP_Options = new System.Windows.Forms.GroupBox();
            this.RAD_Replace = new System.Windows.Forms.RadioButton();
            this.RAD_DeleteReplace = new System.Windows.Forms.RadioButton();
            this.GRP_FilePath = new System.Windows.Forms.GroupBox();
            this.TXT_FilePath = new System.Windows.Forms.TextBox();
            this.BTN_SelectFilePath = new System.Windows.Forms.Button();
            this.GRP_Information = new System.Windows.Forms.GroupBox();
            this.TXT_Description_Value = new System.Windows.Forms.TextBox();
            this.TXT_IDCode_Value = new System.Windows.Forms.TextBox();
            this.LBL_IDCode = new System.Windows.Forms.Label();
            this.LBL_Description = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.PNL_Buttons.SuspendLayout();
            this.PNL_Main.SuspendLayout();
            this.GRP_Options.SuspendLayout();
            this.GRP_FilePath.SuspendLayout();
            this.GRP_Information.SuspendLayout();
            this.SuspendLayout();
            // 
            // PNL_Buttons
            // 
            this.PNL_Buttons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.PNL_Buttons.BackColor = System.Drawing.SystemColors.Control;
            this.PNL_Buttons.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PNL_Buttons.Controls.Add(this.BTN_Cancel);
            this.PNL_Buttons.Controls.Add(this.BTN_OK);
            this.PNL_Buttons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PNL_Buttons.Location = new System.Drawing.Point(0, 252);
            this.PNL_Buttons.Name = "PNL_Buttons";
            this.PNL_Buttons.Size = new System.Drawing.Size(434, 35);
            this.PNL_Buttons.TabIndex = 17;
            // 
            // BTN_Cancel
            // 
            this.BTN_Cancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BTN_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BTN_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.BTN_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BTN_Cancel.Location = new System.Drawing.Point(349, 5);
            this.BTN_Cancel.Name = "BTN_Cancel";
            this.BTN_Cancel.Size = new System.Drawing.Size(75, 23);
            this.BTN_Cancel.TabIndex = 1;
            this.BTN_Cancel.Text = "Cancel";
            this.BTN_Cancel.UseVisualStyleBackColor = false;
            this.BTN_Cancel.Click += new System.EventHandler(this.BTN_Cancel_Click);
            // 
            // BTN_OK
            // 
            this.BTN_OK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BTN_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BTN_OK.BackColor = System.Drawing.Color.Transparent;
            this.BTN_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.BTN_OK.Location = new System.Drawing.Point(268, 5);
            this.BTN_OK.Name = "BTN_OK";
            this.BTN_OK.Size = new System.Drawing.Size(75, 23);
            this.BTN_OK.TabIndex = 0;
            this.BTN_OK.Text = "OK";
            this.BTN_OK.UseVisualStyleBackColor = false;
            this.BTN_OK.Click += new System.EventHandler(this.BTN_OK_Click);
            // 
            // PNL_Main
            // 
            this.PNL_Main.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.PNL_Main.Controls.Add(this.GRP_Options);
            this.PNL_Main.Controls.Add(this.GRP_FilePath);
            this.PNL_Main.Controls.Add(this.GRP_Information);
            this.PNL_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PNL_Main.Location = new System.Drawing.Point(0, 0);
            this.PNL_Main.Name = "PNL_Main";
            this.PNL_Main.Size = new System.Drawing.Size(434, 252);
            this.PNL_Main.TabIndex = 18;
            // 
            // GRP_Options
            // 
            this.GRP_Options.AccessibleDescription = "5";
            this.GRP_Options.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GRP_Options.Controls.Add(this.RAD_Replace);
            this.GRP_Options.Controls.Add(this.RAD_DeleteReplace);
            this.GRP_Options.Location = new System.Drawing.Point(12, 151);
            this.GRP_Options.Name = "GRP_Options";
            this.GRP_Options.Size = new System.Drawing.Size(410, 80);
            this.GRP_Options.TabIndex = 18;
            this.GRP_Options.TabStop = false;
            this.GRP_Options.Text = "Options";
            // 
            // RAD_Replace
            // 
            this.RAD_Replace.AccessibleDescription = "8";
            this.RAD_Replace.AutoSize = true;
            this.RAD_Replace.BackColor = System.Drawing.Color.Transparent;
            this.RAD_Replace.Checked = true;
            this.RAD_Replace.Location = new System.Drawing.Point(8, 22);
            this.RAD_Replace.MinimumSize = new System.Drawing.Size(0, 20);
            this.RAD_Replace.Name = "RAD_Replace";
            this.RAD_Replace.Size = new System.Drawing.Size(89, 20);
            this.RAD_Replace.TabIndex = 11;
            this.RAD_Replace.TabStop = true;
            this.RAD_Replace.Text = "Replace data";
            this.RAD_Replace.UseVisualStyleBackColor = false;
            // 
            // RAD_DeleteReplace
            // 
            this.RAD_DeleteReplace.AccessibleDescription = "9";
            this.RAD_DeleteReplace.AutoSize = true;
            this.RAD_DeleteReplace.BackColor = System.Drawing.Color.Transparent;
            this.RAD_DeleteReplace.Location = new System.Drawing.Point(8, 48);
            this.RAD_DeleteReplace.MinimumSize = new System.Drawing.Size(0, 20);
            this.RAD_DeleteReplace.Name = "RAD_DeleteReplace";
            this.RAD_DeleteReplace.Size = new System.Drawing.Size(144, 20);
            this.RAD_DeleteReplace.TabIndex = 12;
            this.RAD_DeleteReplace.Text = "Delete and Replace data";
            this.RAD_DeleteReplace.UseVisualStyleBackColor = false;
            // 
            // GRP_FilePath
            // 
            this.GRP_FilePath.AccessibleDescription = "3";
            this.GRP_FilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GRP_FilePath.Controls.Add(this.TXT_FilePath);
            this.GRP_FilePath.Controls.Add(this.BTN_SelectFilePath);
            this.GRP_FilePath.Location = new System.Drawing.Point(12, 12);
            this.GRP_FilePath.Name = "GRP_FilePath";
            this.GRP_FilePath.Size = new System.Drawing.Size(410, 47);
            this.GRP_FilePath.TabIndex = 16;
            this.GRP_FilePath.TabStop = false;
            this.GRP_FilePath.Text = "File Path";
            // 
            // TXT_FilePath
            // 
            this.TXT_FilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TXT_FilePath.BackColor = System.Drawing.SystemColors.Window;
            this.TXT_FilePath.Enabled = false;
            this.TXT_FilePath.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TXT_FilePath.Location = new System.Drawing.Point(9, 17);
            this.TXT_FilePath.MinimumSize = new System.Drawing.Size(4, 20);
            this.TXT_FilePath.Name = "TXT_FilePath";
            this.TXT_FilePath.ReadOnly = true;
            this.TXT_FilePath.Size = new System.Drawing.Size(364, 20);
            this.TXT_FilePath.TabIndex = 5;
            this.TXT_FilePath.WordWrap = false;
            // 
            // BTN_SelectFilePath
            // 
            this.BTN_SelectFilePath.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BTN_SelectFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BTN_SelectFilePath.BackColor = System.Drawing.Color.Transparent;
            this.BTN_SelectFilePath.Image = ((System.Drawing.Image)(resources.GetObject("BTN_SelectFilePath.Image")));
            this.BTN_SelectFilePath.Location = new System.Drawing.Point(381, 17);
            this.BTN_SelectFilePath.MaximumSize = new System.Drawing.Size(20, 20);
            this.BTN_SelectFilePath.MinimumSize = new System.Drawing.Size(20, 20);
            this.BTN_SelectFilePath.Name = "BTN_SelectFilePath";
            this.BTN_SelectFilePath.Size = new System.Drawing.Size(20, 20);
            this.BTN_SelectFilePath.TabIndex = 6;
            this.BTN_SelectFilePath.UseVisualStyleBackColor = false;
            this.BTN_SelectFilePath.Click += new System.EventHandler(this.BTN_SelectFilePath_Click);
            // 
            // GRP_Information
            // 
            this.GRP_Information.AccessibleDescription = "4";
            this.GRP_Information.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GRP_Information.Controls.Add(this.TXT_Description_Value);
            this.GRP_Information.Controls.Add(this.TXT_IDCode_Value);
            this.GRP_Information.Controls.Add(this.LBL_IDCode);
            this.GRP_Information.Controls.Add(this.LBL_Description);
            this.GRP_Information.Location = new System.Drawing.Point(12, 65);
            this.GRP_Information.Name = "GRP_Information";
            this.GRP_Information.Size = new System.Drawing.Size(410, 80);
            this.GRP_Information.TabIndex = 17;
            this.GRP_Information.TabStop = false;
            this.GRP_Information.Text = "Data Information";
            // 
            // TXT_Description_Value
            // 
            this.TXT_Description_Value.BackColor = System.Drawing.SystemColors.Window;
            this.TXT_Description_Value.Enabled = false;
            this.TXT_Description_Value.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TXT_Description_Value.Location = new System.Drawing.Point(108, 48);
            this.TXT_Description_Value.MinimumSize = new System.Drawing.Size(4, 20);
            this.TXT_Description_Value.Name = "TXT_Description_Value";
            this.TXT_Description_Value.ReadOnly = true;
            this.TXT_Description_Value.Size = new System.Drawing.Size(292, 20);
            this.TXT_Description_Value.TabIndex = 12;
            this.TXT_Description_Value.WordWrap = false;
            // 
            // TXT_IDCode_Value
            // 
            this.TXT_IDCode_Value.BackColor = System.Drawing.SystemColors.Window;
            this.TXT_IDCode_Value.Enabled = false;
            this.TXT_IDCode_Value.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TXT_IDCode_Value.Location = new System.Drawing.Point(108, 19);
            this.TXT_IDCode_Value.MinimumSize = new System.Drawing.Size(4, 20);
            this.TXT_IDCode_Value.Name = "TXT_IDCode_Value";
            this.TXT_IDCode_Value.ReadOnly = true;
            this.TXT_IDCode_Value.Size = new System.Drawing.Size(292, 20);
            this.TXT_IDCode_Value.TabIndex = 11;
            this.TXT_IDCode_Value.WordWrap = false;
            // 
            // LBL_IDCode
            // 
            this.LBL_IDCode.AccessibleDescription = "6";
            this.LBL_IDCode.BackColor = System.Drawing.Color.Transparent;
            this.LBL_IDCode.ForeColor = System.Drawing.SystemColors.WindowText;
            this.LBL_IDCode.Location = new System.Drawing.Point(9, 22);
            this.LBL_IDCode.MinimumSize = new System.Drawing.Size(0, 15);
            this.LBL_IDCode.Name = "LBL_IDCode";
            this.LBL_IDCode.Size = new System.Drawing.Size(94, 15);
            this.LBL_IDCode.TabIndex = 7;
            this.LBL_IDCode.Text = "ID Code";
            // 
            // LBL_Description
            // 
            this.LBL_Description.AccessibleDescription = "7";
            this.LBL_Description.BackColor = System.Drawing.Color.Transparent;
            this.LBL_Description.ForeColor = System.Drawing.SystemColors.WindowText;
            this.LBL_Description.Location = new System.Drawing.Point(9, 51);
            this.LBL_Description.MinimumSize = new System.Drawing.Size(0, 15);
            this.LBL_Description.Name = "LBL_Description";
            this.LBL_Description.Size = new System.Drawing.Size(93, 15);
            this.LBL_Description.TabIndex = 8;
            this.LBL_Description.Text = "Description";
            // 
            // Dlg_WF_LocalSourcingImport
            // 
            this.AccessibleDescription = "14";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.BTN_Cancel;
            this.ClientSize = new System.Drawing.Size(434, 287);
            this.Controls.Add(this.PNL_Main);
            this.Controls.Add(this.PNL_Buttons);
            this.ForeColor = System.Drawing.SystemColors.WindowText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(440, 315);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(440, 315);
            this.Name = "Dlg_WF_LocalSourcingImport";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Local Sourcing Import";
            this.PNL_Buttons.ResumeLayout(false);
            this.PNL_Main.ResumeLayout(false);
            this.GRP_Options.ResumeLayout(false);
            this.GRP_Options.PerformLayout();
            this.GRP_FilePath.ResumeLayout(false);
            this.GRP_FilePath.PerformLayout();
            this.GRP_Information.ResumeLayout(false);
            this.GRP_Information.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// No code is needed here: the button's DialogResult of Cancel, together with the form's
        /// CancelButton, closes a ShowDialog call with Cancel, including on Escape.
        /// </summary>
        private void BTN_Cancel_Click(object sender, System.EventArgs e)
        {
        }

        private void ControlTextTranslation()
        {
            // Each lookup gets the designer caption as its default, so the id decides the entry,
            // e.g. 3 for the file path group. The window title instead gets its own default for id
            // 14.
            var trans = new HN_Translation("LSIMPORT");

            BTN_OK.Text = trans.TransDefButton(1, BTN_OK.Text);
            BTN_Cancel.Text = trans.TransDefButton(2, BTN_Cancel.Text);

            Text = trans.TransStatic(14, "__Import job related article sets");

            GRP_FilePath.Text = trans.InitTranslateTransStatic(GRP_FilePath, 3, GRP_FilePath.Text);
            GRP_Information.Text = trans.InitTranslateTransStatic(GRP_Information, 4, GRP_Information.Text);
            GRP_Options.Text = trans.InitTranslateTransStatic(GRP_Options, 5, GRP_Options.Text);

            LBL_IDCode.Text = trans.InitTranslateTransStatic(LBL_IDCode, 6, LBL_IDCode.Text);
            LBL_Description.Text = trans.InitTranslateTransStatic(LBL_Description, 7, LBL_Description.Text);

            RAD_Replace.Text = trans.TransRadioButton(RAD_Replace, 8, RAD_Replace.Text);
            RAD_DeleteReplace.Text = trans.TransRadioButton(RAD_DeleteReplace, 9, RAD_DeleteReplace.Text);

            trans.Dispose();
        }

        private void ToolTipTextTranslation()
        {
            var trans = new HN_Translation("TOOLTIP");
            if (trans != null)
            {
                // The tooltip lookup uses its own key, so id 8 here is separate from id 8 used for
                // RAD_Replace.
                toolTip1.SetToolTip(BTN_SelectFilePath, trans.TransMess(8, "__Select file/folder"));

                trans.Dispose();
            }
        }

        /// <summary>
        /// Returns the stored status as an int, not a bool.
        /// </summary>
        public int isImportOK()
        {
            return m_bImportOK;
        }
    }
}

namespace WindLoad
{
    partial class DLG_CpiManual
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.velranexButtonOK = new System.Windows.Forms.Button();
            this.velranexButtonCancel = new System.Windows.Forms.Button();
            this.velranexPanelV21 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.velranexGroupBoxV2InternalPressure = new System.Windows.Forms.GroupBox();
            this.VelranexNumericTextBoxCpiD = new EvnoroComponents.VelranexNumericTextBox();
            this.velranexLabelCpiD = new System.Windows.Forms.Label();
            this.VelranexNumericTextBoxCpiS = new EvnoroComponents.VelranexNumericTextBox();
            this.velranexLabelCpiS = new System.Windows.Forms.Label();
            this.velranexPanelV21.SuspendLayout();
            this.panel1.SuspendLayout();
            this.velranexGroupBoxV2InternalPressure.SuspendLayout();
            this.SuspendLayout();
            // 
            // velranexButtonOK
            // 
            this.velranexButtonOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.velranexButtonOK.BackColor = System.Drawing.Color.Transparent;
            this.velranexButtonOK.Location = new System.Drawing.Point(129, 6);
            this.velranexButtonOK.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexButtonOK.Name = "velranexButtonOK";
            this.velranexButtonOK.Size = new System.Drawing.Size(75, 23);
            this.velranexButtonOK.TabIndex = 3;
            this.velranexButtonOK.Text = "OK";
            this.velranexButtonOK.UseVisualStyleBackColor = false;
            this.velranexButtonOK.Click += new System.EventHandler(this.velranexButtonOK_Click);
            // 
            // velranexButtonCancel
            // 
            this.velranexButtonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.velranexButtonCancel.BackColor = System.Drawing.Color.Transparent;
            this.velranexButtonCancel.Location = new System.Drawing.Point(210, 6);
            this.velranexButtonCancel.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexButtonCancel.Name = "velranexButtonCancel";
            this.velranexButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.velranexButtonCancel.TabIndex = 2;
            this.velranexButtonCancel.Text = "Cancel";
            this.velranexButtonCancel.UseVisualStyleBackColor = false;
            this.velranexButtonCancel.Click += new System.EventHandler(this.velranexButtonCancel_Click);
            // 
            // velranexPanelV21
            // 
            this.velranexPanelV21.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.velranexPanelV21.Controls.Add(this.panel1);
            this.velranexPanelV21.Controls.Add(this.velranexGroupBoxV2InternalPressure);
            this.velranexPanelV21.Dock = System.Windows.Forms.DockStyle.Fill;
            this.velranexPanelV21.Location = new System.Drawing.Point(0, 0);
            this.velranexPanelV21.Name = "velranexPanelV21";
            this.velranexPanelV21.Size = new System.Drawing.Size(288, 144);
            this.velranexPanelV21.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.velranexButtonCancel);
            this.panel1.Controls.Add(this.velranexButtonOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 109);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(288, 35);
            this.panel1.TabIndex = 4;
            // 
            // velranexGroupBoxV2InternalPressure
            // 
            this.velranexGroupBoxV2InternalPressure.Controls.Add(this.VelranexNumericTextBoxCpiD);
            this.velranexGroupBoxV2InternalPressure.Controls.Add(this.velranexLabelCpiD);
            this.velranexGroupBoxV2InternalPressure.Controls.Add(this.VelranexNumericTextBoxCpiS);
            this.velranexGroupBoxV2InternalPressure.Controls.Add(this.velranexLabelCpiS);
            this.velranexGroupBoxV2InternalPressure.Location = new System.Drawing.Point(10, 7);
            this.velranexGroupBoxV2InternalPressure.Name = "velranexGroupBoxV2InternalPressure";
            this.velranexGroupBoxV2InternalPressure.Size = new System.Drawing.Size(268, 97);
            this.velranexGroupBoxV2InternalPressure.TabIndex = 0;
            this.velranexGroupBoxV2InternalPressure.TabStop = false;
            this.velranexGroupBoxV2InternalPressure.Text = "__Internal pressure coefficient Cpi";
            // 
            // VelranexNumericTextBoxCpiD
            // 
            this.VelranexNumericTextBoxCpiD.AlwaysPositive = false;
            this.VelranexNumericTextBoxCpiD.BackColor = System.Drawing.SystemColors.Window;
            // 
            // 
            // 
            this.VelranexNumericTextBoxCpiD.Border.BackColor = System.Drawing.SystemColors.Window;
            this.VelranexNumericTextBoxCpiD.Border.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.VelranexNumericTextBoxCpiD.Border.Class = "TextBoxBorder";
            this.VelranexNumericTextBoxCpiD.ForeColor = System.Drawing.SystemColors.WindowText;
            this.VelranexNumericTextBoxCpiD.Location = new System.Drawing.Point(149, 57);
            this.VelranexNumericTextBoxCpiD.Maximum = 100D;
            this.VelranexNumericTextBoxCpiD.Minimum = -100D;
            this.VelranexNumericTextBoxCpiD.MinimumSize = new System.Drawing.Size(0, 20);
            this.VelranexNumericTextBoxCpiD.Multiple = 0D;
            this.VelranexNumericTextBoxCpiD.Name = "VelranexNumericTextBoxCpiD";
            this.VelranexNumericTextBoxCpiD.NumberDigit = 2;
            this.VelranexNumericTextBoxCpiD.Size = new System.Drawing.Size(100, 20);
            this.VelranexNumericTextBoxCpiD.TabIndex = 4;
            this.VelranexNumericTextBoxCpiD.Text = "0.20";
            this.VelranexNumericTextBoxCpiD.WordWrap = false;
            this.VelranexNumericTextBoxCpiD.Leave += new System.EventHandler(this.VelranexNumericTextBoxCpiD_Leave);
            // 
            // velranexLabelCpiD
            // 
            this.velranexLabelCpiD.BackColor = System.Drawing.SystemColors.Window;
            this.velranexLabelCpiD.ForeColor = System.Drawing.SystemColors.WindowText;
            this.velranexLabelCpiD.Location = new System.Drawing.Point(12, 59);
            this.velranexLabelCpiD.MinimumSize = new System.Drawing.Size(0, 15);
            this.velranexLabelCpiD.Name = "velranexLabelCpiD";
            this.velranexLabelCpiD.Size = new System.Drawing.Size(132, 15);
            this.velranexLabelCpiD.TabIndex = 3;
            this.velranexLabelCpiD.Text = "__Preassure (-) CpiD:";
            // 
            // VelranexNumericTextBoxCpiS
            // 
            this.VelranexNumericTextBoxCpiS.AlwaysPositive = false;
            this.VelranexNumericTextBoxCpiS.BackColor = System.Drawing.SystemColors.Window;
            // 
            // 
            // 
            this.VelranexNumericTextBoxCpiS.Border.BackColor = System.Drawing.SystemColors.Window;
            this.VelranexNumericTextBoxCpiS.Border.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.VelranexNumericTextBoxCpiS.Border.Class = "TextBoxBorder";
            this.VelranexNumericTextBoxCpiS.ForeColor = System.Drawing.SystemColors.WindowText;
            this.VelranexNumericTextBoxCpiS.Location = new System.Drawing.Point(149, 29);
            this.VelranexNumericTextBoxCpiS.Maximum = 100D;
            this.VelranexNumericTextBoxCpiS.Minimum = -100D;
            this.VelranexNumericTextBoxCpiS.MinimumSize = new System.Drawing.Size(0, 20);
            this.VelranexNumericTextBoxCpiS.Multiple = 0D;
            this.VelranexNumericTextBoxCpiS.Name = "VelranexNumericTextBoxCpiS";
            this.VelranexNumericTextBoxCpiS.NumberDigit = 2;
            this.VelranexNumericTextBoxCpiS.Size = new System.Drawing.Size(100, 20);
            this.VelranexNumericTextBoxCpiS.TabIndex = 1;
            this.VelranexNumericTextBoxCpiS.Text = "-0.30";
            this.VelranexNumericTextBoxCpiS.WordWrap = false;
            this.VelranexNumericTextBoxCpiS.Leave += new System.EventHandler(this.VelranexNumericTextBoxCpiS_Leave);
            // 
            // velranexLabelCpiS
            // 
            this.velranexLabelCpiS.BackColor = System.Drawing.SystemColors.Window;
            this.velranexLabelCpiS.ForeColor = System.Drawing.SystemColors.WindowText;
            this.velranexLabelCpiS.Location = new System.Drawing.Point(12, 32);
            this.velranexLabelCpiS.MinimumSize = new System.Drawing.Size(0, 15);
            this.velranexLabelCpiS.Name = "velranexLabelCpiS";
            this.velranexLabelCpiS.Size = new System.Drawing.Size(132, 15);
            this.velranexLabelCpiS.TabIndex = 0;
            this.velranexLabelCpiS.Text = "__Preassure (+) CpiS:";
            // 
            // DLG_CpiManual
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(288, 144);
            this.Controls.Add(this.velranexPanelV21);
            this.ForeColor = System.Drawing.SystemColors.WindowText;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DLG_CpiManual";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "__Manual Cpi";
            this.Load += new System.EventHandler(this.DLG_CpiManual_Load);
            this.velranexPanelV21.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.velranexGroupBoxV2InternalPressure.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button velranexButtonOK;
        private System.Windows.Forms.Button velranexButtonCancel;
        private System.Windows.Forms.Panel velranexPanelV21;
        private System.Windows.Forms.GroupBox velranexGroupBoxV2InternalPressure;
        private EvnoroComponents.VelranexNumericTextBox VelranexNumericTextBoxCpiD;
        private System.Windows.Forms.Label velranexLabelCpiD;
        private EvnoroComponents.VelranexNumericTextBox VelranexNumericTextBoxCpiS;
        private System.Windows.Forms.Label velranexLabelCpiS;
        private System.Windows.Forms.Panel panel1;
    }
}

namespace Welnevan.VisualModeler3.Utils
{
    partial class GraphicsSettingsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.gbRenderSystem = new System.Windows.Forms.GroupBox();
            this.chkDebugLog = new System.Windows.Forms.CheckBox();
            this.rbSoftware = new System.Windows.Forms.RadioButton();
            this.rbOpenGl = new System.Windows.Forms.RadioButton();
            this.rbXna = new System.Windows.Forms.RadioButton();
            this.gbGraphicsMode = new System.Windows.Forms.GroupBox();
            this.rbMode3 = new System.Windows.Forms.RadioButton();
            this.rbMode2 = new System.Windows.Forms.RadioButton();
            this.rbMode1 = new System.Windows.Forms.RadioButton();
            this.gbImageQuality = new System.Windows.Forms.GroupBox();
            this.rbLowQuality = new System.Windows.Forms.RadioButton();
            this.rbMediumQuality = new System.Windows.Forms.RadioButton();
            this.rbHighQuality = new System.Windows.Forms.RadioButton();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbRenderSystem.SuspendLayout();
            this.gbGraphicsMode.SuspendLayout();
            this.gbImageQuality.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbRenderSystem
            // 
            this.gbRenderSystem.Controls.Add(this.chkDebugLog);
            this.gbRenderSystem.Controls.Add(this.rbSoftware);
            this.gbRenderSystem.Controls.Add(this.rbOpenGl);
            this.gbRenderSystem.Controls.Add(this.rbXna);
            this.gbRenderSystem.Location = new System.Drawing.Point(12, 12);
            this.gbRenderSystem.Name = "gbRenderSystem";
            this.gbRenderSystem.Size = new System.Drawing.Size(179, 139);
            this.gbRenderSystem.TabIndex = 1;
            this.gbRenderSystem.TabStop = false;
            this.gbRenderSystem.Text = "Render System";
            // 
            // chkDebugLog
            // 
            this.chkDebugLog.AutoSize = true;
            this.chkDebugLog.Location = new System.Drawing.Point(15, 107);
            this.chkDebugLog.Name = "chkDebugLog";
            this.chkDebugLog.Size = new System.Drawing.Size(137, 17);
            this.chkDebugLog.TabIndex = 2;
            this.chkDebugLog.Text = "Enable verbose logging";
            this.chkDebugLog.UseVisualStyleBackColor = true;
            // 
            // rbSoftware
            // 
            this.rbSoftware.AutoSize = true;
            this.rbSoftware.Location = new System.Drawing.Point(15, 66);
            this.rbSoftware.Name = "rbSoftware";
            this.rbSoftware.Size = new System.Drawing.Size(102, 17);
            this.rbSoftware.TabIndex = 2;
            this.rbSoftware.Text = "Software (Mesa)";
            this.rbSoftware.UseVisualStyleBackColor = true;
            this.rbSoftware.CheckedChanged += new System.EventHandler(this.HandleRSCheckChange);
            // 
            // rbOpenGl
            // 
            this.rbOpenGl.AutoSize = true;
            this.rbOpenGl.Location = new System.Drawing.Point(15, 42);
            this.rbOpenGl.Name = "rbOpenGl";
            this.rbOpenGl.Size = new System.Drawing.Size(65, 17);
            this.rbOpenGl.TabIndex = 1;
            this.rbOpenGl.Text = "OpenGL";
            this.rbOpenGl.UseVisualStyleBackColor = true;
            this.rbOpenGl.CheckedChanged += new System.EventHandler(this.HandleRSCheckChange);
            // 
            // rbXna
            // 
            this.rbXna.AutoSize = true;
            this.rbXna.Checked = true;
            this.rbXna.Location = new System.Drawing.Point(15, 19);
            this.rbXna.Name = "rbXna";
            this.rbXna.Size = new System.Drawing.Size(47, 17);
            this.rbXna.TabIndex = 0;
            this.rbXna.TabStop = true;
            this.rbXna.Text = "XNA";
            this.rbXna.UseVisualStyleBackColor = true;
            this.rbXna.CheckedChanged += new System.EventHandler(this.HandleRSCheckChange);
            // 
            // gbGraphicsMode
            // 
            this.gbGraphicsMode.Controls.Add(this.rbMode3);
            this.gbGraphicsMode.Controls.Add(this.rbMode2);
            this.gbGraphicsMode.Controls.Add(this.rbMode1);
            this.gbGraphicsMode.Location = new System.Drawing.Point(197, 12);
            this.gbGraphicsMode.Name = "gbGraphicsMode";
            this.gbGraphicsMode.Size = new System.Drawing.Size(195, 139);
            this.gbGraphicsMode.TabIndex = 2;
            this.gbGraphicsMode.TabStop = false;
            this.gbGraphicsMode.Text = "Performance vs Stability";
            // 
            // rbMode3
            // 
            this.rbMode3.AutoSize = true;
            this.rbMode3.Location = new System.Drawing.Point(17, 68);
            this.rbMode3.Name = "rbMode3";
            this.rbMode3.Size = new System.Drawing.Size(136, 17);
            this.rbMode3.TabIndex = 2;
            this.rbMode3.Text = "Prefer maximum stability";
            this.rbMode3.UseVisualStyleBackColor = true;
            this.rbMode3.CheckedChanged += new System.EventHandler(this.HandleRSCheckChange);
            // 
            // rbMode2
            // 
            this.rbMode2.AutoSize = true;
            this.rbMode2.Location = new System.Drawing.Point(17, 44);
            this.rbMode2.Name = "rbMode2";
            this.rbMode2.Size = new System.Drawing.Size(70, 17);
            this.rbMode2.TabIndex = 1;
            this.rbMode2.TabStop = true;
            this.rbMode2.Text = "Balanced";
            this.rbMode2.UseVisualStyleBackColor = true;
            this.rbMode2.CheckedChanged += new System.EventHandler(this.HandleRSCheckChange);
            // 
            // rbMode1
            // 
            this.rbMode1.AutoSize = true;
            this.rbMode1.Checked = true;
            this.rbMode1.Location = new System.Drawing.Point(17, 20);
            this.rbMode1.Name = "rbMode1";
            this.rbMode1.Size = new System.Drawing.Size(161, 17);
            this.rbMode1.TabIndex = 0;
            this.rbMode1.TabStop = true;
            this.rbMode1.Text = "Prefer maximum performance";
            this.rbMode1.UseVisualStyleBackColor = true;
            this.rbMode1.CheckedChanged += new System.EventHandler(this.HandleRSCheckChange);
            // 
            // gbImageQuality
            // 
            this.gbImageQuality.Controls.Add(this.rbLowQuality);
            this.gbImageQuality.Controls.Add(this.rbMediumQuality);
            this.gbImageQuality.Controls.Add(this.rbHighQuality);
            this.gbImageQuality.Location = new System.Drawing.Point(12, 157);
            this.gbImageQuality.Name = "gbImageQuality";
            this.gbImageQuality.Size = new System.Drawing.Size(179, 92);
            this.gbImageQuality.TabIndex = 3;
            this.gbImageQuality.TabStop = false;
            this.gbImageQuality.Text = "Image Quality";
            // 
            // rbLowQuality
            // 
            this.rbLowQuality.AutoSize = true;
            this.rbLowQuality.Location = new System.Drawing.Point(17, 65);
            this.rbLowQuality.Name = "rbLowQuality";
            this.rbLowQuality.Size = new System.Drawing.Size(79, 17);
            this.rbLowQuality.TabIndex = 0;
            this.rbLowQuality.Text = "Low (1 MP)";
            this.rbLowQuality.UseVisualStyleBackColor = true;
            // 
            // rbMediumQuality
            // 
            this.rbMediumQuality.AutoSize = true;
            this.rbMediumQuality.Checked = true;
            this.rbMediumQuality.Location = new System.Drawing.Point(17, 42);
            this.rbMediumQuality.Name = "rbMediumQuality";
            this.rbMediumQuality.Size = new System.Drawing.Size(105, 17);
            this.rbMediumQuality.TabIndex = 0;
            this.rbMediumQuality.TabStop = true;
            this.rbMediumQuality.Text = "Medium (2.5 MP)";
            this.rbMediumQuality.UseVisualStyleBackColor = true;
            // 
            // rbHighQuality
            // 
            this.rbHighQuality.AutoSize = true;
            this.rbHighQuality.Location = new System.Drawing.Point(17, 19);
            this.rbHighQuality.Name = "rbHighQuality";
            this.rbHighQuality.Size = new System.Drawing.Size(81, 17);
            this.rbHighQuality.TabIndex = 0;
            this.rbHighQuality.Text = "High (4 MP)";
            this.rbHighQuality.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(226, 226);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(307, 226);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // GraphicsSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(404, 258);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.gbImageQuality);
            this.Controls.Add(this.gbGraphicsMode);
            this.Controls.Add(this.gbRenderSystem);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GraphicsSettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Graphics Settings";
            this.gbRenderSystem.ResumeLayout(false);
            this.gbRenderSystem.PerformLayout();
            this.gbGraphicsMode.ResumeLayout(false);
            this.gbGraphicsMode.PerformLayout();
            this.gbImageQuality.ResumeLayout(false);
            this.gbImageQuality.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox gbRenderSystem;
        private System.Windows.Forms.RadioButton rbSoftware;
        private System.Windows.Forms.RadioButton rbOpenGl;
        private System.Windows.Forms.RadioButton rbXna;
        private System.Windows.Forms.GroupBox gbGraphicsMode;
        private System.Windows.Forms.RadioButton rbMode3;
        private System.Windows.Forms.RadioButton rbMode2;
        private System.Windows.Forms.RadioButton rbMode1;
        private System.Windows.Forms.GroupBox gbImageQuality;
        private System.Windows.Forms.RadioButton rbLowQuality;
        private System.Windows.Forms.RadioButton rbMediumQuality;
        private System.Windows.Forms.RadioButton rbHighQuality;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox chkDebugLog;
    }
}

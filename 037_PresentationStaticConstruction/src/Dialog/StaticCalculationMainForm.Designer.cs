namespace Presentation.StaticConstruction.Dialog
{
    partial class StaticCalculationMainForm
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
            this.btnNext = new EvnoroComponents.VelranexButton();
            this.btnPrev = new EvnoroComponents.VelranexButton();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.viewPanel = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.stepChangePanel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.stepChangePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnNext
            // 
            this.btnNext.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnNext.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnNext.BackColor = System.Drawing.SystemColors.Window;
            this.btnNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.btnNext.ImagePosition = DevComponents.DotNetBar.eImagePosition.Right;
            this.btnNext.ImageTextSpacing = 10;
            this.btnNext.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnNext.Location = new System.Drawing.Point(130, 13);
            this.btnNext.Margin = new System.Windows.Forms.Padding(5, 10, 10, 10);
            this.btnNext.Name = "btnNext";
            this.btnNext.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(5);
            this.btnNext.Size = new System.Drawing.Size(110, 30);
            this.btnNext.Symbol = "\uF054";
            this.btnNext.SymbolSize = 12F;
            this.btnNext.TabIndex = 0;
            this.btnNext.Text = "Next";
            this.btnNext.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Right;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnPrev
            // 
            this.btnPrev.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnPrev.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnPrev.BackColor = System.Drawing.SystemColors.Window;
            this.btnPrev.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.btnPrev.ImageTextSpacing = 5;
            this.btnPrev.Location = new System.Drawing.Point(10, 13);
            this.btnPrev.Margin = new System.Windows.Forms.Padding(10, 10, 5, 10);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(5);
            this.btnPrev.Size = new System.Drawing.Size(110, 30);
            this.btnPrev.Symbol = "\uF053";
            this.btnPrev.SymbolSize = 12F;
            this.btnPrev.TabIndex = 1;
            this.btnPrev.Text = "Previous";
            this.btnPrev.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // contentPanel
            // 
            this.contentPanel.AutoSize = true;
            this.contentPanel.BackColor = System.Drawing.SystemColors.Window;
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(0, 0);
            this.contentPanel.MinimumSize = new System.Drawing.Size(50, 50);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(270, 50);
            this.contentPanel.TabIndex = 2;
            // 
            // viewPanel
            // 
            this.viewPanel.BackColor = System.Drawing.SystemColors.Window;
            this.viewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewPanel.Location = new System.Drawing.Point(0, 0);
            this.viewPanel.Name = "viewPanel";
            this.viewPanel.Size = new System.Drawing.Size(632, 540);
            this.viewPanel.TabIndex = 3;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.LightGray;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Window;
            this.splitContainer1.Panel1.Controls.Add(this.stepChangePanel);
            this.splitContainer1.Panel1.Controls.Add(this.contentPanel);
            this.splitContainer1.Panel1MinSize = 270;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Window;
            this.splitContainer1.Panel2.Controls.Add(this.viewPanel);
            this.splitContainer1.Panel2MinSize = 100;
            this.splitContainer1.Size = new System.Drawing.Size(906, 540);
            this.splitContainer1.SplitterDistance = 270;
            this.splitContainer1.TabIndex = 4;
            // 
            // stepChangePanel
            // 
            this.stepChangePanel.AutoSize = true;
            this.stepChangePanel.Controls.Add(this.btnNext);
            this.stepChangePanel.Controls.Add(this.btnPrev);
            this.stepChangePanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.stepChangePanel.Location = new System.Drawing.Point(0, 487);
            this.stepChangePanel.Name = "stepChangePanel";
            this.stepChangePanel.Size = new System.Drawing.Size(270, 53);
            this.stepChangePanel.TabIndex = 3;
            // 
            // StaticCalculationMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Highlight;
            this.Controls.Add(this.splitContainer1);
            this.Name = "StaticCalculationMainForm";
            this.Size = new System.Drawing.Size(906, 540);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.stepChangePanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private EvnoroComponents.VelranexButton btnNext;
        private EvnoroComponents.VelranexButton btnPrev;
        private System.Windows.Forms.Panel contentPanel;
        private System.Windows.Forms.Panel viewPanel;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel stepChangePanel;
    }
}

namespace RenviRen.Common.Panels
{
    partial class RenviRenPhasePanel
    {
        protected DevComponents.DotNetBar.PanelEx bgPanel;
        private System.Windows.Forms.VScrollBar vScrollBar1;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.bgPanel = new DevComponents.DotNetBar.PanelEx();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.SuspendLayout();
            // 
            // bgPanel
            // 
            this.bgPanel.CanvasColor = System.Drawing.SystemColors.Control;
            this.bgPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.bgPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bgPanel.Location = new System.Drawing.Point(0, 0);
            this.bgPanel.Name = "bgPanel";
            this.bgPanel.Size = new System.Drawing.Size(265, 150);
            this.bgPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.bgPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.bgPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.bgPanel.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.bgPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.bgPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.bgPanel.Style.GradientAngle = 90;
            this.bgPanel.TabIndex = 0;
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Dock = System.Windows.Forms.DockStyle.Right;
            this.vScrollBar1.Location = new System.Drawing.Point(248, 0);
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(17, 150);
            this.vScrollBar1.TabIndex = 1;
            // 
            // RenviRenPhasePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vScrollBar1);
            this.Controls.Add(this.bgPanel);
            this.Name = "RenviRenPhasePanel";
            this.Size = new System.Drawing.Size(265, 150);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

using RenviRen.Common.Controls;
namespace RenviRen.Common.Panels
{
	partial class RenviRenCustom2DPanel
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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		    this.components = new System.ComponentModel.Container();
		    this.drawingTools = new RenviRen.Common.Controls.DrawingToolsUC(this.components);
            this.drawingTransTools = new RenviRen.Common.Controls.DrawingTransformationToolsUC(this.components);
			this.bgPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// bgPanel
			// 
			this.bgPanel.Controls.Add(this.drawingTransTools);
			this.bgPanel.Controls.Add(this.drawingTools);
			this.bgPanel.Size = new System.Drawing.Size(222, 300);
			this.bgPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.bgPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.bgPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.bgPanel.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.bgPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.bgPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.bgPanel.Style.GradientAngle = 90;
		    // 
		    // drawingTools
		    // 
            this.drawingTools.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.drawingTools.CDMainTool = null;
            this.drawingTools.ContentApplication = null;
            this.drawingTools.Location = new System.Drawing.Point(3, 0);
            this.drawingTools.Margin = new System.Windows.Forms.Padding(0);
            this.drawingTools.Name = "drawingTools";
            this.drawingTools.Size = new System.Drawing.Size(212, 175);
            this.drawingTools.TabIndex = 0;
            // 
            // drawingTransTools
            // 
            this.drawingTransTools.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.drawingTransTools.CDMainTool = null;
            this.drawingTransTools.Location = new System.Drawing.Point(3, 175);
            this.drawingTransTools.Name = "drawingTransTools";
            this.drawingTransTools.Size = new System.Drawing.Size(212, 75);
            this.drawingTransTools.TabIndex = 1;
            // 
            // RenviRenCustom2DPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "RenviRenCustom2DPanel";
			this.Size = new System.Drawing.Size(222, 300);
			this.bgPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

        private DrawingToolsUC drawingTools;
        private DrawingTransformationToolsUC drawingTransTools;
    }
}

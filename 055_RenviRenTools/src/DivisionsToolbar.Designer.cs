namespace RenviRen.Tools
{
  partial class DivisionsToolbar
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
      this.btnComplexDefinition = new DevComponents.DotNetBar.ButtonX();
      this.bgPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // bgPanel
      // 
      this.bgPanel.Controls.Add(this.btnComplexDefinition);
      this.bgPanel.Size = new System.Drawing.Size(240, 500);
      // 
      // 
      // 
      this.bgPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
      this.bgPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
      this.bgPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
      this.bgPanel.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
      this.bgPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackgroundText;
      this.bgPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarText;
      this.bgPanel.Style.GradientAngle = 90;
      // 
      // btnComplexDefinition
      // 
      this.btnComplexDefinition.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.btnComplexDefinition.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
      this.btnComplexDefinition.Enabled = false;
      this.btnComplexDefinition.Location = new System.Drawing.Point(18, 17);
      this.btnComplexDefinition.Name = "btnComplexDefinition";
      this.btnComplexDefinition.Size = new System.Drawing.Size(188, 23);
      this.btnComplexDefinition.TabIndex = 59;
      this.btnComplexDefinition.Text = "Complex Division Definition...";
      this.btnComplexDefinition.Click += new System.EventHandler(this.btnComplexDefinition_Click);
      // 
      // DivisionsToolbar
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Name = "DivisionsToolbar";
      this.Size = new System.Drawing.Size(240, 500);
      this.bgPanel.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    private DevComponents.DotNetBar.ButtonX btnComplexDefinition;
  }
}

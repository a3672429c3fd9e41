namespace Welnevan.ProductConfigurator.Assembling.Forms {

  partial class ImportModelForm {

    private System.ComponentModel.IContainer components;

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.lblSizeX = new System.Windows.Forms.Label();
      this.lblSizeY = new System.Windows.Forms.Label();
      this.lblSizeZ = new System.Windows.Forms.Label();
      this.lblScale = new System.Windows.Forms.Label();
      this.dltbScale = new Welnevan.UIControls.DelayedLimitedTextBox(this.components);
      this.lblSizeXValue = new System.Windows.Forms.Label();
      this.lblSizeYValue = new System.Windows.Forms.Label();
      this.lblSizeZValue = new System.Windows.Forms.Label();
      this.btnOk = new System.Windows.Forms.Button();
      this.bgPanel = new System.Windows.Forms.Panel();
      this.gpPreview = new System.Windows.Forms.GroupBox();
      this.panel2 = new System.Windows.Forms.Panel();
      this.GraphicsControl = new Welnevan.VisualModeler3.Presentation.UI.GraphicsControl();
      this.gpScale = new System.Windows.Forms.GroupBox();
      this.btnScaleOk = new System.Windows.Forms.Button();
      this.lblMaterialCount = new System.Windows.Forms.Label();
      this.bgPanel.SuspendLayout();
      this.gpPreview.SuspendLayout();
      this.panel2.SuspendLayout();
      this.gpScale.SuspendLayout();
      this.SuspendLayout();
      // 
      // lblSizeX
      // 
      this.lblSizeX.Location = new System.Drawing.Point(6, 16);
      this.lblSizeX.Name = "lblSizeX";
      this.lblSizeX.Size = new System.Drawing.Size(70, 13);
      this.lblSizeX.TabIndex = 0;
      this.lblSizeX.Text = "SizeX:";
      // 
      // lblSizeY
      // 
      this.lblSizeY.Location = new System.Drawing.Point(6, 37);
      this.lblSizeY.Name = "lblSizeY";
      this.lblSizeY.Size = new System.Drawing.Size(70, 13);
      this.lblSizeY.TabIndex = 1;
      this.lblSizeY.Text = "SizeY:";
      // 
      // lblSizeZ
      // 
      this.lblSizeZ.Location = new System.Drawing.Point(6, 60);
      this.lblSizeZ.Name = "lblSizeZ";
      this.lblSizeZ.Size = new System.Drawing.Size(70, 13);
      this.lblSizeZ.TabIndex = 2;
      this.lblSizeZ.Text = "SizeZ:";
      // 
      // lblScale
      // 
      this.lblScale.Location = new System.Drawing.Point(6, 93);
      this.lblScale.Name = "lblScale";
      this.lblScale.Size = new System.Drawing.Size(57, 13);
      this.lblScale.TabIndex = 3;
      this.lblScale.Text = "Scale:";
      // 
      // dltbScale
      // 
      this.dltbScale.DecimalPrecision = 3;
      this.dltbScale.DefaultValue = 0D;
      this.dltbScale.DoubleValue = 1D;
      this.dltbScale.EqualityCheck = true;
      this.dltbScale.IntValue = 1;
      this.dltbScale.Location = new System.Drawing.Point(69, 90);
      this.dltbScale.MaxValue = 10000D;
      this.dltbScale.MinValue = 0.0001D;
      this.dltbScale.Name = "dltbScale";
      this.dltbScale.OnlyInteger = false;
      this.dltbScale.Size = new System.Drawing.Size(38, 20);
      this.dltbScale.TabIndex = 4;
      this.dltbScale.Text = "1";
      this.dltbScale.Timeout = 1000;
      this.dltbScale.ValueChanged += new System.EventHandler(this.Scale_ValueChanged);
      // 
      // lblSizeXValue
      // 
      this.lblSizeXValue.Location = new System.Drawing.Point(104, 16);
      this.lblSizeXValue.Name = "lblSizeXValue";
      this.lblSizeXValue.Size = new System.Drawing.Size(50, 13);
      this.lblSizeXValue.TabIndex = 5;
      this.lblSizeXValue.Text = "label5";
      this.lblSizeXValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblSizeYValue
      // 
      this.lblSizeYValue.Location = new System.Drawing.Point(104, 37);
      this.lblSizeYValue.Name = "lblSizeYValue";
      this.lblSizeYValue.Size = new System.Drawing.Size(50, 13);
      this.lblSizeYValue.TabIndex = 6;
      this.lblSizeYValue.Text = "label6";
      this.lblSizeYValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblSizeZValue
      // 
      this.lblSizeZValue.Location = new System.Drawing.Point(104, 60);
      this.lblSizeZValue.Name = "lblSizeZValue";
      this.lblSizeZValue.Size = new System.Drawing.Size(50, 13);
      this.lblSizeZValue.TabIndex = 7;
      this.lblSizeZValue.Text = "label7";
      this.lblSizeZValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // btnOk
      // 
      this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOk.Location = new System.Drawing.Point(272, 144);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(85, 23);
      this.btnOk.TabIndex = 8;
      this.btnOk.Text = "Save";
      this.btnOk.UseVisualStyleBackColor = true;
      this.btnOk.Click += new System.EventHandler(this.btnSave_Click);
      // 
      // bgPanel
      // 
      this.bgPanel.Controls.Add(this.lblMaterialCount);
      this.bgPanel.Controls.Add(this.gpPreview);
      this.bgPanel.Controls.Add(this.gpScale);
      this.bgPanel.Controls.Add(this.btnOk);
      this.bgPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.bgPanel.Location = new System.Drawing.Point(0, 0);
      this.bgPanel.Name = "bgPanel";
      this.bgPanel.Size = new System.Drawing.Size(372, 191);
      this.bgPanel.TabIndex = 9;
      // 
      // gpPreview
      // 
      this.gpPreview.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.gpPreview.Controls.Add(this.panel2);
      this.gpPreview.Location = new System.Drawing.Point(181, 14);
      this.gpPreview.Name = "gpPreview";
      this.gpPreview.Size = new System.Drawing.Size(179, 124);
      this.gpPreview.TabIndex = 11;
      this.gpPreview.TabStop = false;
      this.gpPreview.Text = "Preview";
      // 
      // panel2
      // 
      this.panel2.Controls.Add(this.GraphicsControl);
      this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel2.Location = new System.Drawing.Point(3, 16);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(173, 105);
      this.panel2.TabIndex = 9;
      // 
      // GraphicsControl
      // 
      this.GraphicsControl.CatchFocus = true;
      this.GraphicsControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.GraphicsControl.Location = new System.Drawing.Point(0, 0);
      this.GraphicsControl.Name = "XnaControl";
      this.GraphicsControl.Size = new System.Drawing.Size(173, 105);
      this.GraphicsControl.TabIndex = 1;
      // 
      // gpScale
      // 
      this.gpScale.Controls.Add(this.btnScaleOk);
      this.gpScale.Controls.Add(this.lblSizeX);
      this.gpScale.Controls.Add(this.lblScale);
      this.gpScale.Controls.Add(this.lblSizeZValue);
      this.gpScale.Controls.Add(this.lblSizeYValue);
      this.gpScale.Controls.Add(this.lblSizeZ);
      this.gpScale.Controls.Add(this.lblSizeY);
      this.gpScale.Controls.Add(this.lblSizeXValue);
      this.gpScale.Controls.Add(this.dltbScale);
      this.gpScale.Location = new System.Drawing.Point(12, 12);
      this.gpScale.Name = "gpScale";
      this.gpScale.Size = new System.Drawing.Size(165, 124);
      this.gpScale.TabIndex = 10;
      this.gpScale.TabStop = false;
      this.gpScale.Text = "Scale";
      // 
      // btnScaleOk
      // 
      this.btnScaleOk.Location = new System.Drawing.Point(113, 88);
      this.btnScaleOk.Name = "btnScaleOk";
      this.btnScaleOk.Size = new System.Drawing.Size(41, 23);
      this.btnScaleOk.TabIndex = 9;
      this.btnScaleOk.Text = "Ok";
      this.btnScaleOk.UseVisualStyleBackColor = true;
      this.btnScaleOk.Click += new System.EventHandler(this.Scale_ValueChanged);
      // 
      // lblMaterialCount
      // 
      this.lblMaterialCount.Location = new System.Drawing.Point(9, 159);
      this.lblMaterialCount.Name = "lblMaterialCount";
      this.lblMaterialCount.Size = new System.Drawing.Size(257, 23);
      this.lblMaterialCount.TabIndex = 12;
      this.lblMaterialCount.Text = "Number of materials in model: ";
      this.lblMaterialCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // ImportModelForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(372, 191);
      this.Controls.Add(this.bgPanel);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(380, 204);
      this.Name = "ImportModelForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "ImportOptions";
      this.bgPanel.ResumeLayout(false);
      this.gpPreview.ResumeLayout(false);
      this.panel2.ResumeLayout(false);
      this.gpScale.ResumeLayout(false);
      this.gpScale.PerformLayout();
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.Label lblSizeX;
    private System.Windows.Forms.Label lblSizeY;
    private System.Windows.Forms.Label lblSizeZ;
    private System.Windows.Forms.Label lblScale;
    private Welnevan.UIControls.DelayedLimitedTextBox dltbScale;
    private System.Windows.Forms.Label lblSizeXValue;
    private System.Windows.Forms.Label lblSizeYValue;
    private System.Windows.Forms.Label lblSizeZValue;
    private System.Windows.Forms.Button btnOk;
    private System.Windows.Forms.Panel bgPanel;
    private System.Windows.Forms.GroupBox gpPreview;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.GroupBox gpScale;
    private Welnevan.VisualModeler3.Presentation.UI.GraphicsControl GraphicsControl;
    private System.Windows.Forms.Button btnScaleOk;
    private System.Windows.Forms.Label lblMaterialCount;
  }
}

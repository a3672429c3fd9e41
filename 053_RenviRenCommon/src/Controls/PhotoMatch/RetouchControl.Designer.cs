namespace RenviRen.Common.Controls.PhotoMatch
{
   partial class RetouchControl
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
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RetouchControl));
         this.btnSaveImage = new DevComponents.DotNetBar.ButtonX();
         this.pnlSeparator = new System.Windows.Forms.Panel();
         this.gpRetouch = new DevComponents.DotNetBar.Controls.GroupPanel();
         this.trackBarPenSize = new System.Windows.Forms.TrackBar();
         this.trackBarAlpha = new System.Windows.Forms.TrackBar();
         this.lblPen = new System.Windows.Forms.Label();
         this.lblAlpha = new System.Windows.Forms.Label();
         this.btnCancel = new DevComponents.DotNetBar.ButtonX();
         this.btnRetouchBrush = new DevComponents.DotNetBar.ButtonX();
         this.btnRetouchEraser = new DevComponents.DotNetBar.ButtonX();
         this.gpRetouch.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.trackBarPenSize)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.trackBarAlpha)).BeginInit();
         this.SuspendLayout();
         // 
         // btnSaveImage
         // 
         this.btnSaveImage.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
         this.btnSaveImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right));
         this.btnSaveImage.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
         this.btnSaveImage.Location = new System.Drawing.Point(0, 129);
         this.btnSaveImage.Name = "btnSaveImage";
         this.btnSaveImage.Size = new System.Drawing.Size(222, 23);
         this.btnSaveImage.TabIndex = 77;
         this.btnSaveImage.Text = "Save image";
         this.btnSaveImage.Click += new System.EventHandler(this.btnSaveImage_Click);
         // 
         // pnlSeparator
         // 
         this.pnlSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.pnlSeparator.BackColor = System.Drawing.Color.Gray;
         this.pnlSeparator.ForeColor = System.Drawing.Color.Gray;
         this.pnlSeparator.Location = new System.Drawing.Point(0, 120);
         this.pnlSeparator.Name = "pnlSeparator";
         this.pnlSeparator.Size = new System.Drawing.Size(222, 3);
         this.pnlSeparator.TabIndex = 76;
         // 
         // gpRetouch
         // 
         this.gpRetouch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.gpRetouch.CanvasColor = System.Drawing.SystemColors.Control;
         this.gpRetouch.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
         this.gpRetouch.Controls.Add(this.trackBarPenSize);
         this.gpRetouch.Controls.Add(this.trackBarAlpha);
         this.gpRetouch.Controls.Add(this.lblPen);
         this.gpRetouch.Controls.Add(this.lblAlpha);
         this.gpRetouch.Controls.Add(this.btnCancel);
         this.gpRetouch.Controls.Add(this.btnRetouchBrush);
         this.gpRetouch.Controls.Add(this.btnRetouchEraser);
         this.gpRetouch.DrawTitleBox = false;
         this.gpRetouch.Location = new System.Drawing.Point(0, 0);
         this.gpRetouch.Margin = new System.Windows.Forms.Padding(0);
         this.gpRetouch.Name = "gpRetouch";
         this.gpRetouch.Size = new System.Drawing.Size(222, 114);
         this.gpRetouch.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
         this.gpRetouch.Style.BackColorGradientAngle = 90;
         this.gpRetouch.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
         this.gpRetouch.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
         this.gpRetouch.Style.BorderBottomWidth = 1;
         this.gpRetouch.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
         this.gpRetouch.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
         this.gpRetouch.Style.BorderLeftWidth = 1;
         this.gpRetouch.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
         this.gpRetouch.Style.BorderRightWidth = 1;
         this.gpRetouch.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
         this.gpRetouch.Style.BorderTopWidth = 1;
         this.gpRetouch.Style.CornerDiameter = 4;
         this.gpRetouch.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
         this.gpRetouch.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
         this.gpRetouch.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
         this.gpRetouch.TabIndex = 75;
         this.gpRetouch.Text = "Retouch";
         //
         // trackBarPenSize
         // 
         this.trackBarPenSize.AutoSize = false;
         this.trackBarPenSize.BackColor = System.Drawing.Color.FromArgb(175, 210, 255);
         this.trackBarPenSize.LargeChange = 2;
         this.trackBarPenSize.Location = new System.Drawing.Point(70, 43);
         this.trackBarPenSize.Maximum = 5;
         this.trackBarPenSize.Name = "trackBarPenSize";
         this.trackBarPenSize.Size = new System.Drawing.Size(140, 20);
         this.trackBarPenSize.TabIndex = 16;
         this.trackBarPenSize.ValueChanged += new System.EventHandler(this.trackBarPenSize_ValueChanged);
         // 
         // trackBarAlpha
         // 
         this.trackBarAlpha.AutoSize = false;
         this.trackBarAlpha.BackColor = System.Drawing.Color.FromArgb(175, 210, 255);
         this.trackBarAlpha.LargeChange = 2;
         this.trackBarAlpha.Location = new System.Drawing.Point(70, 69);
         this.trackBarAlpha.Maximum = 7;
         this.trackBarAlpha.Name = "trackBarAlpha";
         this.trackBarAlpha.Size = new System.Drawing.Size(140, 20);
         this.trackBarAlpha.TabIndex = 16;
         this.trackBarAlpha.ValueChanged += new System.EventHandler(this.trackBarAlpha_ValueChanged);
         // 
         // lblPen
         // 
         this.lblPen.AutoSize = true;
         this.lblPen.Location = new System.Drawing.Point(14, 45);
         this.lblPen.Name = "lblPen";
         this.lblPen.Size = new System.Drawing.Size(50, 13);
         this.lblPen.TabIndex = 5;
         this.lblPen.Text = "OverlayPen size:";
         // 
         // lblAlpha
         // 
         this.lblAlpha.AutoSize = true;
         this.lblAlpha.Location = new System.Drawing.Point(14, 69);
         this.lblAlpha.Name = "lblAlpha";
         this.lblAlpha.Size = new System.Drawing.Size(37, 13);
         this.lblAlpha.TabIndex = 5;
         this.lblAlpha.Text = "Alpha:";
         // 
         // btnCancel
         //
         this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
         this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
         this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.btnCancel.Location = new System.Drawing.Point(184, 8);
         this.btnCancel.Name = "btnCancel";
         this.btnCancel.Size = new System.Drawing.Size(26, 18);
         this.btnCancel.TabIndex = 4;
         this.btnCancel.Text = "X";
         this.btnCancel.Click += new System.EventHandler(this.btnCancelRetouch_Click);
         // 
         // btnRetouchBrush
         // 
         this.btnRetouchBrush.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
         this.btnRetouchBrush.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
         this.btnRetouchBrush.Image = ((System.Drawing.Image)(resources.GetObject("btnRetouchBrush.Image")));
         this.btnRetouchBrush.Location = new System.Drawing.Point(104, 3);
         this.btnRetouchBrush.Name = "btnRetouchBrush";
         this.btnRetouchBrush.Size = new System.Drawing.Size(64, 33);
         this.btnRetouchBrush.TabIndex = 0;
         this.btnRetouchBrush.Click += new System.EventHandler(this.btnRetouchBrush_Click);
         // 
         // btnRetouchEraser
         // 
         this.btnRetouchEraser.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
         this.btnRetouchEraser.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
         this.btnRetouchEraser.Image = ((System.Drawing.Image)(resources.GetObject("btnRetouchEraser.Image")));
         this.btnRetouchEraser.Location = new System.Drawing.Point(14, 3);
         this.btnRetouchEraser.Name = "btnRetouchEraser";
         this.btnRetouchEraser.Size = new System.Drawing.Size(71, 33);
         this.btnRetouchEraser.TabIndex = 0;
         this.btnRetouchEraser.Click += new System.EventHandler(this.btnRetouchEraser_Click);
         // 
         // RetouchControl
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
         this.BackColor = System.Drawing.Color.Transparent;
         this.Controls.Add(this.btnSaveImage);
         this.Controls.Add(this.pnlSeparator);
         this.Controls.Add(this.gpRetouch);
         this.Name = "RetouchControl";
         this.Size = new System.Drawing.Size(226, 159);
         this.gpRetouch.ResumeLayout(false);
         this.gpRetouch.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.trackBarPenSize)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.trackBarAlpha)).EndInit();
         this.ResumeLayout(false);

      }

      #endregion

      private DevComponents.DotNetBar.ButtonX btnSaveImage;
      private System.Windows.Forms.Panel pnlSeparator;
      private DevComponents.DotNetBar.Controls.GroupPanel gpRetouch;
      private System.Windows.Forms.TrackBar trackBarPenSize;
      private System.Windows.Forms.TrackBar trackBarAlpha;
      private System.Windows.Forms.Label lblPen;
      private System.Windows.Forms.Label lblAlpha;
      private DevComponents.DotNetBar.ButtonX btnCancel;
      private DevComponents.DotNetBar.ButtonX btnRetouchBrush;
      private DevComponents.DotNetBar.ButtonX btnRetouchEraser;
   }
}

using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace RenviRen.Common.Panels.PhotoMatch
{
    partial class ComplexPhotoMatchPanel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Panel ruler1;
        private ButtonX btnSimpleDefintion;
        private ListBox lbPoints;
        private Label label4;
        private DevComponents.DotNetBar.Controls.TextBoxX tbImage;
        private Label label2;
        private ButtonX btnCancel4;
        private ButtonX btnResetPoints;
        private ButtonX btnClearPoints;
        private ButtonX btnClearPhoto;
        private ButtonX btnFinalize;
        private ButtonX btnChangePosition;
        private ButtonX btnLoadBackground;
        private Label label7;
        private Label label5;
        private Label label3;
        private Label label1;
        private Panel panel3;
        private Panel panel2;
        private Panel panel1;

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
            this.ruler1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.btnLoadBackground = new DevComponents.DotNetBar.ButtonX();
            this.btnClearPhoto = new DevComponents.DotNetBar.ButtonX();
            this.label2 = new System.Windows.Forms.Label();
            this.tbImage = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btnClearPoints = new DevComponents.DotNetBar.ButtonX();
            this.lbPoints = new System.Windows.Forms.ListBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.btnChangePosition = new DevComponents.DotNetBar.ButtonX();
            this.btnResetPoints = new DevComponents.DotNetBar.ButtonX();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.btnFinalize = new DevComponents.DotNetBar.ButtonX();
            this.btnCancel4 = new DevComponents.DotNetBar.ButtonX();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnSimpleDefintion = new DevComponents.DotNetBar.ButtonX();
            this.bgPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // bgPanel
            // 
            this.bgPanel.Controls.Add(this.btnSimpleDefintion);
            this.bgPanel.Controls.Add(this.lbPoints);
            this.bgPanel.Controls.Add(this.label4);
            this.bgPanel.Controls.Add(this.tbImage);
            this.bgPanel.Controls.Add(this.label2);
            this.bgPanel.Controls.Add(this.btnCancel4);
            this.bgPanel.Controls.Add(this.btnResetPoints);
            this.bgPanel.Controls.Add(this.btnClearPoints);
            this.bgPanel.Controls.Add(this.btnClearPhoto);
            this.bgPanel.Controls.Add(this.btnFinalize);
            this.bgPanel.Controls.Add(this.btnChangePosition);
            this.bgPanel.Controls.Add(this.btnLoadBackground);
            this.bgPanel.Controls.Add(this.label7);
            this.bgPanel.Controls.Add(this.label5);
            this.bgPanel.Controls.Add(this.label3);
            this.bgPanel.Controls.Add(this.label1);
            this.bgPanel.Controls.Add(this.panel3);
            this.bgPanel.Controls.Add(this.panel2);
            this.bgPanel.Controls.Add(this.panel1);
            this.bgPanel.Controls.Add(this.ruler1);
            this.bgPanel.Size = new System.Drawing.Size(248, 306);
            this.bgPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.bgPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.bgPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.bgPanel.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.bgPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.bgPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.bgPanel.Style.GradientAngle = 90;
            // 
            // ruler1
            // 
            this.ruler1.BackColor = System.Drawing.Color.Gray;
            this.ruler1.ForeColor = System.Drawing.Color.Gray;
            this.ruler1.Location = new System.Drawing.Point(0, 68);
            this.ruler1.Name = "ruler1";
            this.ruler1.Size = new System.Drawing.Size(226, 3);
            this.ruler1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label1.Location = new System.Drawing.Point(3, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Step 1:";
            // 
            // btnLoadBackground
            // 
            this.btnLoadBackground.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnLoadBackground.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnLoadBackground.Location = new System.Drawing.Point(57, 12);
            this.btnLoadBackground.Name = "btnLoadBackground";
            this.btnLoadBackground.Size = new System.Drawing.Size(131, 23);
            this.btnLoadBackground.TabIndex = 2;
            this.btnLoadBackground.Text = "  Select photo";
            this.btnLoadBackground.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.btnLoadBackground.Click += new System.EventHandler(this.btnLoadBackground_Click);
            // 
            // btnClearPhoto
            // 
            this.btnClearPhoto.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnClearPhoto.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnClearPhoto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btnClearPhoto.Location = new System.Drawing.Point(200, 15);
            this.btnClearPhoto.Name = "btnClearPhoto";
            this.btnClearPhoto.Size = new System.Drawing.Size(26, 18);
            this.btnClearPhoto.TabIndex = 3;
            this.btnClearPhoto.Text = "X";
            this.btnClearPhoto.Click += new System.EventHandler(this.btnClearPhoto_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(56, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(39, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Image:";
            // 
            // tbImage
            // 
            this.tbImage.Border.Class = "TextBoxBorder";
            this.tbImage.Enabled = false;
            this.tbImage.Location = new System.Drawing.Point(98, 42);
            this.tbImage.Name = "tbImage";
            this.tbImage.Size = new System.Drawing.Size(128, 20);
            this.tbImage.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label3.Location = new System.Drawing.Point(3, 78);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Step 2:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(57, 78);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(107, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Click points on model";
            // 
            // btnClearPoints
            // 
            this.btnClearPoints.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnClearPoints.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnClearPoints.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btnClearPoints.Location = new System.Drawing.Point(200, 75);
            this.btnClearPoints.Name = "btnClearPoints";
            this.btnClearPoints.Size = new System.Drawing.Size(26, 18);
            this.btnClearPoints.TabIndex = 3;
            this.btnClearPoints.Text = "X";
            this.btnClearPoints.Click += new System.EventHandler(this.btnCancel2_Click);
            // 
            // lbPoints
            // 
            this.lbPoints.FormattingEnabled = true;
            this.lbPoints.Location = new System.Drawing.Point(57, 94);
            this.lbPoints.Name = "lbPoints";
            this.lbPoints.Size = new System.Drawing.Size(169, 82);
            this.lbPoints.TabIndex = 7;
            this.lbPoints.Click += new System.EventHandler(this.lbPoints_Click);
            this.lbPoints.SelectedIndexChanged += new System.EventHandler(this.lbPoints_SelectedIndexChanged);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Gray;
            this.panel1.ForeColor = System.Drawing.Color.Gray;
            this.panel1.Location = new System.Drawing.Point(0, 179);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(226, 3);
            this.panel1.TabIndex = 0;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label5.Location = new System.Drawing.Point(3, 195);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(48, 13);
            this.label5.TabIndex = 1;
            this.label5.Text = "Step 3:";
            // 
            // btnChangePosition
            // 
            this.btnChangePosition.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnChangePosition.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnChangePosition.Location = new System.Drawing.Point(57, 189);
            this.btnChangePosition.Name = "btnChangePosition";
            this.btnChangePosition.Size = new System.Drawing.Size(131, 23);
            this.btnChangePosition.TabIndex = 2;
            this.btnChangePosition.Text = "  Move points on photo";
            this.btnChangePosition.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.btnChangePosition.Click += new System.EventHandler(this.btnChangePosition_Click);
            // 
            // btnResetPoints
            // 
            this.btnResetPoints.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnResetPoints.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnResetPoints.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btnResetPoints.Location = new System.Drawing.Point(200, 192);
            this.btnResetPoints.Name = "btnResetPoints";
            this.btnResetPoints.Size = new System.Drawing.Size(26, 18);
            this.btnResetPoints.TabIndex = 3;
            this.btnResetPoints.Text = "X";
            this.btnResetPoints.Click += new System.EventHandler(this.btnCancel3_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Gray;
            this.panel2.ForeColor = System.Drawing.Color.Gray;
            this.panel2.Location = new System.Drawing.Point(0, 218);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(226, 3);
            this.panel2.TabIndex = 0;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label7.Location = new System.Drawing.Point(4, 231);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(48, 13);
            this.label7.TabIndex = 1;
            this.label7.Text = "Step 4:";
            // 
            // btnFinalize
            // 
            this.btnFinalize.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnFinalize.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnFinalize.Location = new System.Drawing.Point(57, 227);
            this.btnFinalize.Name = "btnFinalize";
            this.btnFinalize.Size = new System.Drawing.Size(131, 23);
            this.btnFinalize.TabIndex = 2;
            this.btnFinalize.Text = "  Finalize";
            this.btnFinalize.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.btnFinalize.Click += new System.EventHandler(this.btnFinalize_Click);
            // 
            // btnCancel4
            // 
            this.btnCancel4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel4.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnCancel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btnCancel4.Location = new System.Drawing.Point(200, 227);
            this.btnCancel4.Name = "btnCancel4";
            this.btnCancel4.Size = new System.Drawing.Size(26, 18);
            this.btnCancel4.TabIndex = 3;
            this.btnCancel4.Text = "X";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Gray;
            this.panel3.ForeColor = System.Drawing.Color.Gray;
            this.panel3.Location = new System.Drawing.Point(0, 256);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(226, 3);
            this.panel3.TabIndex = 0;
            // 
            // btnSimpleDefintion
            // 
            this.btnSimpleDefintion.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSimpleDefintion.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnSimpleDefintion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btnSimpleDefintion.Location = new System.Drawing.Point(6, 274);
            this.btnSimpleDefintion.Name = "btnSimpleDefintion";
            this.btnSimpleDefintion.Size = new System.Drawing.Size(220, 24);
            this.btnSimpleDefintion.TabIndex = 8;
            this.btnSimpleDefintion.Text = "Simple definition";
            this.btnSimpleDefintion.Click += new System.EventHandler(this.btnSimpleDefintion_Click);
            // 
            // ComplexPhotoMatchPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ComplexPhotoMatchPanel";
            this.Size = new System.Drawing.Size(248, 306);
            this.bgPanel.ResumeLayout(false);
            this.bgPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}

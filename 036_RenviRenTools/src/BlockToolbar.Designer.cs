namespace RenviRen.Tools
{
    partial class BlockToolbar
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
            this.rbtnSelect = new Welnevan.UIControls.GradientRadioButton();
            this.pbtnDelete = new Welnevan.UIControls.GradientPushButton();
            this.pbtnExplode = new Welnevan.UIControls.GradientPushButton();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.gbParams = new System.Windows.Forms.GroupBox();
            this.lblAlphaMetric = new System.Windows.Forms.Label();
            this.cbSegments = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.tbAlpha = new Welnevan.UIControls.LimitedTextBox();
            this.lblParam = new System.Windows.Forms.Label();
            this.btnApply = new DevComponents.DotNetBar.ButtonX();
            this.bgPanel.SuspendLayout();
            this.gbParams.SuspendLayout();
            this.SuspendLayout();
            // 
            // bgPanel
            // 
            this.bgPanel.Controls.Add(this.gbParams);
            this.bgPanel.Controls.Add(this.panelEx1);
            this.bgPanel.Controls.Add(this.pbtnExplode);
            this.bgPanel.Controls.Add(this.pbtnDelete);
            this.bgPanel.Controls.Add(this.rbtnSelect);
            this.bgPanel.Size = new System.Drawing.Size(240, 500);
            this.bgPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.bgPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.bgPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.bgPanel.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.bgPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.bgPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.bgPanel.Style.GradientAngle = 90;
            // 
            // rbtnSelect
            // 
            this.rbtnSelect.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbtnSelect.BackColor = System.Drawing.Color.Transparent;
            this.rbtnSelect.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
            this.rbtnSelect.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
            this.rbtnSelect.BackGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
            this.rbtnSelect.BackGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
            this.rbtnSelect.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
            this.rbtnSelect.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
            this.rbtnSelect.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
            this.rbtnSelect.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
            this.rbtnSelect.Checked = true;
            this.rbtnSelect.CornerRadius = 4;
            this.rbtnSelect.FadeIn = 30;
            this.rbtnSelect.FadeOut = 30;
            this.rbtnSelect.FlatAppearance.BorderSize = 0;
            this.rbtnSelect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbtnSelect.Image = global::ParametricBlockTools.Properties.Resources.arrow;
            this.rbtnSelect.ImageSize = new System.Drawing.Size(62, 47);
            this.rbtnSelect.Location = new System.Drawing.Point(17, 10);
            this.rbtnSelect.Name = "rbtnSelect";
            this.rbtnSelect.Size = new System.Drawing.Size(62, 47);
            this.rbtnSelect.TabIndex = 0;
            this.rbtnSelect.TabStop = true;
            this.rbtnSelect.UseVisualStyleBackColor = false;
            this.rbtnSelect.Click += new System.EventHandler(this.rbtnSelect_Click);
            // 
            // pbtnDelete
            // 
            this.pbtnDelete.BackColor = System.Drawing.Color.Transparent;
            this.pbtnDelete.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
            this.pbtnDelete.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
            this.pbtnDelete.BackGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
            this.pbtnDelete.BackGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
            this.pbtnDelete.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
            this.pbtnDelete.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
            this.pbtnDelete.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
            this.pbtnDelete.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
            this.pbtnDelete.CornerRadius = 4;
            this.pbtnDelete.FadeIn = 30;
            this.pbtnDelete.FadeOut = 30;
            this.pbtnDelete.FlatAppearance.BorderSize = 0;
            this.pbtnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pbtnDelete.Image = global::ParametricBlockTools.Properties.Resources.delete;
            this.pbtnDelete.ImageSize = new System.Drawing.Size(62, 47);
            this.pbtnDelete.Location = new System.Drawing.Point(87, 10);
            this.pbtnDelete.Name = "pbtnDelete";
            this.pbtnDelete.Size = new System.Drawing.Size(62, 47);
            this.pbtnDelete.TabIndex = 1;
            this.pbtnDelete.UseVisualStyleBackColor = false;
            this.pbtnDelete.Click += new System.EventHandler(this.pbtnDelete_Click);
            // 
            // pbtnExplode
            // 
            this.pbtnExplode.BackColor = System.Drawing.Color.Transparent;
            this.pbtnExplode.BackDisabledGradientBegin = System.Drawing.Color.WhiteSmoke;
            this.pbtnExplode.BackDisabledGradientEnd = System.Drawing.Color.LightGray;
            this.pbtnExplode.BackGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
            this.pbtnExplode.BackGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
            this.pbtnExplode.BackMouseOverGradientBegin = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
            this.pbtnExplode.BackMouseOverGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(232)))), ((int)(((byte)(250)))));
            this.pbtnExplode.BackSelectedGradientEnd = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(187)))), ((int)(((byte)(243)))));
            this.pbtnExplode.BorderOuterColor = System.Drawing.SystemColors.ControlDark;
            this.pbtnExplode.CornerRadius = 4;
            this.pbtnExplode.FadeIn = 30;
            this.pbtnExplode.FadeOut = 30;
            this.pbtnExplode.FlatAppearance.BorderSize = 0;
            this.pbtnExplode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pbtnExplode.Image = global::ParametricBlockTools.Properties.Resources.explode_custom;
            this.pbtnExplode.ImageSize = new System.Drawing.Size(62, 47);
            this.pbtnExplode.Location = new System.Drawing.Point(157, 10);
            this.pbtnExplode.Name = "pbtnExplode";
            this.pbtnExplode.Size = new System.Drawing.Size(62, 47);
            this.pbtnExplode.TabIndex = 2;
            this.pbtnExplode.UseVisualStyleBackColor = false;
            this.pbtnExplode.Visible = false;
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.Location = new System.Drawing.Point(14, 63);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(209, 1);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 55;
            // 
            // gbParams
            // 
            this.gbParams.Controls.Add(this.lblAlphaMetric);
            this.gbParams.Controls.Add(this.cbSegments);
            this.gbParams.Controls.Add(this.tbAlpha);
            this.gbParams.Controls.Add(this.lblParam);
            this.gbParams.Controls.Add(this.btnApply);
            this.gbParams.Location = new System.Drawing.Point(17, 74);
            this.gbParams.Name = "gbParams";
            this.gbParams.Size = new System.Drawing.Size(200, 76);
            this.gbParams.TabIndex = 58;
            this.gbParams.TabStop = false;
            this.gbParams.Text = "Parameters";
            this.gbParams.Visible = false;
            // 
            // lblAlphaMetric
            // 
            this.lblAlphaMetric.AutoSize = true;
            this.lblAlphaMetric.Location = new System.Drawing.Point(169, 22);
            this.lblAlphaMetric.Name = "lblAlphaMetric";
            this.lblAlphaMetric.Size = new System.Drawing.Size(25, 13);
            this.lblAlphaMetric.TabIndex = 61;
            this.lblAlphaMetric.Text = "deg";
            // 
            // cbSegments
            // 
            this.cbSegments.DisplayMember = "Text";
            this.cbSegments.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbSegments.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSegments.FormattingEnabled = true;
            this.cbSegments.ItemHeight = 14;
            this.cbSegments.Location = new System.Drawing.Point(70, 19);
            this.cbSegments.Name = "cbSegments";
            this.cbSegments.Size = new System.Drawing.Size(124, 20);
            this.cbSegments.TabIndex = 60;
            // 
            // tbAlpha
            // 
            this.tbAlpha.DefaultValue = 0D;
            this.tbAlpha.DoubleValue = 0D;
            this.tbAlpha.IntValue = 0;
            this.tbAlpha.Location = new System.Drawing.Point(70, 20);
            this.tbAlpha.MaxValue = 1.7976931348623157E+308D;
            this.tbAlpha.MinValue = -1.7976931348623157E+308D;
            this.tbAlpha.Name = "tbAlpha";
            this.tbAlpha.OnlyInteger = false;
            this.tbAlpha.Size = new System.Drawing.Size(98, 20);
            this.tbAlpha.TabIndex = 59;
            this.tbAlpha.Text = "0";
            this.tbAlpha.Timeout = 1000;
            // 
            // lblParam
            // 
            this.lblParam.AutoSize = true;
            this.lblParam.Location = new System.Drawing.Point(6, 22);
            this.lblParam.Name = "lblParam";
            this.lblParam.Size = new System.Drawing.Size(36, 13);
            this.lblParam.TabIndex = 58;
            this.lblParam.Text = "param";
            // 
            // btnApply
            // 
            this.btnApply.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnApply.ColorTable = DevComponents.DotNetBar.eButtonColor.Magenta;
            this.btnApply.Location = new System.Drawing.Point(6, 46);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(188, 23);
            this.btnApply.TabIndex = 57;
            this.btnApply.Text = "Apply";
            this.btnApply.Click += new System.EventHandler(this.btnParametersApply_Click);
            // 
            // BlockToolbar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "BlockToolbar";
            this.Size = new System.Drawing.Size(240, 500);
            this.bgPanel.ResumeLayout(false);
            this.gbParams.ResumeLayout(false);
            this.gbParams.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.PanelEx panelEx1;
        private Welnevan.UIControls.GradientPushButton pbtnExplode;
        private Welnevan.UIControls.GradientPushButton pbtnDelete;
        private Welnevan.UIControls.GradientRadioButton rbtnSelect;
        private System.Windows.Forms.GroupBox gbParams;
        private DevComponents.DotNetBar.ButtonX btnApply;
        private System.Windows.Forms.Label lblParam;
        private Welnevan.UIControls.LimitedTextBox tbAlpha;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cbSegments;
        private System.Windows.Forms.Label lblAlphaMetric;
    }
}

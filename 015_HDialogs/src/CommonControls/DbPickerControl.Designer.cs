namespace HDialogs.CommonControls
{
    partial class DbPickerControl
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
            this.components = new System.ComponentModel.Container();
            this.mainPickerLayout = new System.Windows.Forms.TableLayoutPanel();
            this.cbPrefix = new System.Windows.Forms.ComboBox();
            this.ttToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tbCode = new EvnoroComponents.VelranexTextBox();
            this.tbDescription = new EvnoroComponents.VelranexTextBox();
            this.bChoose = new EvnoroComponents.VelranexButton();
            this.bEdit = new EvnoroComponents.VelranexButton();
            this.mainPickerLayout.SuspendLayout();
            this.SuspendLayout();
            // mainPickerLayout
            this.mainPickerLayout.AutoSize = true;
            this.mainPickerLayout.ColumnCount = 5;
            this.mainPickerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.mainPickerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.mainPickerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.mainPickerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.mainPickerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.mainPickerLayout.Controls.Add(this.cbPrefix, 0, 0);
            this.mainPickerLayout.Controls.Add(this.tbCode, 1, 0);
            this.mainPickerLayout.Controls.Add(this.tbDescription, 2, 0);
            this.mainPickerLayout.Controls.Add(this.bChoose, 3, 0);
            this.mainPickerLayout.Controls.Add(this.bEdit, 4, 0);
            this.mainPickerLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPickerLayout.Location = new System.Drawing.Point(0, 0);
            this.mainPickerLayout.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.mainPickerLayout.MinimumSize = new System.Drawing.Size(0, 32);
            this.mainPickerLayout.Name = "mainPickerLayout";
            this.mainPickerLayout.RowCount = 1;
            this.mainPickerLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainPickerLayout.Size = new System.Drawing.Size(376, 41);
            this.mainPickerLayout.TabIndex = 0;
            // cbPrefix
            this.cbPrefix.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbPrefix.FormattingEnabled = true;
            this.cbPrefix.Location = new System.Drawing.Point(4, 5);
            this.cbPrefix.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cbPrefix.Name = "cbPrefix";
            this.cbPrefix.Size = new System.Drawing.Size(80, 21);
            this.cbPrefix.TabIndex = 0;
            // tbCode
            this.tbCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.tbCode.Border.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.tbCode.Border.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.tbCode.Border.Class = "TextBoxBorder";
            this.tbCode.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.tbCode.DisabledBackColor = System.Drawing.Color.White;
            this.tbCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.tbCode.Location = new System.Drawing.Point(92, 5);
            this.tbCode.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tbCode.MinimumSize = new System.Drawing.Size(0, 31);
            this.tbCode.Name = "tbCode";
            this.tbCode.Size = new System.Drawing.Size(100, 31);
            this.tbCode.TabIndex = 1;
            this.tbCode.WordWrap = false;
            this.tbCode.TextChanged += new System.EventHandler(this.tbCode_TextChanged);
            // tbDescription
            this.tbDescription.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.tbDescription.Border.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.tbDescription.Border.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.tbDescription.Border.Class = "TextBoxBorder";
            this.tbDescription.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.tbDescription.DisabledBackColor = System.Drawing.Color.White;
            this.tbDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbDescription.Enabled = false;
            this.tbDescription.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.tbDescription.Location = new System.Drawing.Point(200, 5);
            this.tbDescription.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tbDescription.MinimumSize = new System.Drawing.Size(0, 31);
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.Size = new System.Drawing.Size(100, 31);
            this.tbDescription.TabIndex = 2;
            this.tbDescription.WordWrap = false;
            // bChoose
            this.bChoose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bChoose.AutoSize = true;
            this.bChoose.BackColor = System.Drawing.Color.Transparent;
            this.bChoose.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.bChoose.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bChoose.Image = global::HDialogs.Properties.Resources.auswahl;
            this.bChoose.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.bChoose.Location = new System.Drawing.Point(307, 3);
            this.bChoose.MaximumSize = new System.Drawing.Size(30, 31);
            this.bChoose.MinimumSize = new System.Drawing.Size(30, 31);
            this.bChoose.Name = "bChoose";
            this.bChoose.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(2);
            this.bChoose.Size = new System.Drawing.Size(30, 31);
            this.bChoose.TabIndex = 3;
            this.bChoose.Text = " ";
            this.bChoose.Click += new System.EventHandler(this.bChoose_Click);
            // bEdit
            this.bEdit.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bEdit.AutoSize = true;
            this.bEdit.BackColor = System.Drawing.Color.Transparent;
            this.bEdit.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.bEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bEdit.Image = global::HDialogs.Properties.Resources.keyboard;
            this.bEdit.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.bEdit.Location = new System.Drawing.Point(343, 3);
            this.bEdit.MaximumSize = new System.Drawing.Size(30, 31);
            this.bEdit.MinimumSize = new System.Drawing.Size(30, 31);
            this.bEdit.Name = "bEdit";
            this.bEdit.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(2);
            this.bEdit.Size = new System.Drawing.Size(30, 31);
            this.bEdit.TabIndex = 4;
            this.bEdit.Text = " ";
            this.bEdit.Click += new System.EventHandler(this.bEdit_Click);
            // DbPickerControl
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.mainPickerLayout);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "DbPickerControl";
            this.Size = new System.Drawing.Size(376, 41);
            this.mainPickerLayout.ResumeLayout(false);
            this.mainPickerLayout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel mainPickerLayout;
        private EvnoroComponents.VelranexTextBox tbCode;
        private EvnoroComponents.VelranexTextBox tbDescription;
        private System.Windows.Forms.ComboBox cbPrefix;
        private EvnoroComponents.VelranexButton bChoose;
        private EvnoroComponents.VelranexButton bEdit;
        private System.Windows.Forms.ToolTip ttToolTip;
    }
}

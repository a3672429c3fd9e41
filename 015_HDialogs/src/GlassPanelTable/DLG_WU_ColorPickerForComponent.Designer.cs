namespace HDialogs.GlassPanelTable
{
    partial class DLG_WU_ColorPickerForComponent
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
            this.tlMain = new System.Windows.Forms.TableLayoutPanel();
            this.tMiddlePanel = new System.Windows.Forms.TableLayoutPanel();
            this.cbPrefix = new System.Windows.Forms.ComboBox();
            this.tbCode = new EvnoroComponents.VelranexTextBox();
            this.bChoose = new EvnoroComponents.VelranexButton();
            this.dbColorPreview = new System.Windows.Forms.Label();
            this.tableLayoutPanel29 = new System.Windows.Forms.TableLayoutPanel();
            this.bColorChooser = new EvnoroComponents.VelranexButton();
            this.colorPreview = new System.Windows.Forms.Label();
            this.bToggle = new EvnoroComponents.VelranexButton();
            this.tlMain.SuspendLayout();
            this.tMiddlePanel.SuspendLayout();
            this.tableLayoutPanel29.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlMain
            // 
            this.tlMain.ColumnCount = 3;
            this.tlMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tlMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlMain.Controls.Add(this.tMiddlePanel, 0, 0);
            this.tlMain.Controls.Add(this.tableLayoutPanel29, 0, 0);
            this.tlMain.Controls.Add(this.bToggle, 0, 0);
            this.tlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlMain.Location = new System.Drawing.Point(0, 0);
            this.tlMain.Margin = new System.Windows.Forms.Padding(0);
            this.tlMain.Name = "tlMain";
            this.tlMain.RowCount = 1;
            this.tlMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlMain.Size = new System.Drawing.Size(379, 26);
            this.tlMain.TabIndex = 1;
            this.tlMain.Paint += new System.Windows.Forms.PaintEventHandler(this.tlMain_Paint);
            // 
            // tMiddlePanel
            // 
            this.tMiddlePanel.ColumnCount = 4;
            this.tMiddlePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 52F));
            this.tMiddlePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 58F));
            this.tMiddlePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tMiddlePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tMiddlePanel.Controls.Add(this.cbPrefix, 0, 0);
            this.tMiddlePanel.Controls.Add(this.tbCode, 1, 0);
            this.tMiddlePanel.Controls.Add(this.bChoose, 2, 0);
            this.tMiddlePanel.Controls.Add(this.dbColorPreview, 2, 0);
            this.tMiddlePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tMiddlePanel.Location = new System.Drawing.Point(203, 0);
            this.tMiddlePanel.Margin = new System.Windows.Forms.Padding(0);
            this.tMiddlePanel.Name = "tMiddlePanel";
            this.tMiddlePanel.RowCount = 1;
            this.tMiddlePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tMiddlePanel.Size = new System.Drawing.Size(176, 26);
            this.tMiddlePanel.TabIndex = 5;
            this.tMiddlePanel.Paint += new System.Windows.Forms.PaintEventHandler(this.tMiddlePanel_Paint);
            // 
            // cbPrefix
            // 
            this.cbPrefix.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbPrefix.FormattingEnabled = true;
            this.cbPrefix.Location = new System.Drawing.Point(3, 3);
            this.cbPrefix.Name = "cbPrefix";
            this.cbPrefix.Size = new System.Drawing.Size(46, 21);
            this.cbPrefix.TabIndex = 0;
            this.cbPrefix.SelectedIndexChanged += new System.EventHandler(this.cbPrefix_SelectedIndexChanged);
            // 
            // tbCode
            // 
            this.tbCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.tbCode.Border.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.tbCode.Border.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.tbCode.Border.Class = "TextBoxBorder";
            this.tbCode.Border.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.tbCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.tbCode.Location = new System.Drawing.Point(55, 3);
            this.tbCode.MinimumSize = new System.Drawing.Size(0, 20);
            this.tbCode.Name = "tbCode";
            this.tbCode.Size = new System.Drawing.Size(52, 20);
            this.tbCode.TabIndex = 1;
            this.tbCode.WordWrap = false;
            this.tbCode.TextChanged += new System.EventHandler(this.tbCode_TextChanged);
            // 
            // bChoose
            // 
            this.bChoose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bChoose.BackColor = System.Drawing.Color.Transparent;
            this.bChoose.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.bChoose.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bChoose.Image = global::HDialogs.Properties.Resources.auswahl;
            this.bChoose.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.bChoose.Location = new System.Drawing.Point(152, 3);
            this.bChoose.MaximumSize = new System.Drawing.Size(20, 20);
            this.bChoose.MinimumSize = new System.Drawing.Size(20, 20);
            this.bChoose.Name = "bChoose";
            this.bChoose.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(2);
            this.bChoose.Size = new System.Drawing.Size(20, 20);
            this.bChoose.TabIndex = 3;
            this.bChoose.Text = "";
            this.bChoose.Click += new System.EventHandler(this.bChoose_Click);
            // 
            // dbColorPreview
            // 
            this.dbColorPreview.AutoSize = true;
            this.dbColorPreview.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dbColorPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dbColorPreview.Enabled = false;
            this.dbColorPreview.Location = new System.Drawing.Point(113, 3);
            this.dbColorPreview.Margin = new System.Windows.Forms.Padding(3);
            this.dbColorPreview.Name = "dbColorPreview";
            this.dbColorPreview.Size = new System.Drawing.Size(33, 20);
            this.dbColorPreview.TabIndex = 4;
            this.dbColorPreview.Click += new System.EventHandler(this.dbColorPreview_Click);
            // 
            // tableLayoutPanel29
            // 
            this.tableLayoutPanel29.ColumnCount = 2;
            this.tableLayoutPanel29.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel29.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel29.Controls.Add(this.bColorChooser, 1, 0);
            this.tableLayoutPanel29.Controls.Add(this.colorPreview, 0, 0);
            this.tableLayoutPanel29.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel29.Location = new System.Drawing.Point(28, 0);
            this.tableLayoutPanel29.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel29.Name = "tableLayoutPanel29";
            this.tableLayoutPanel29.RowCount = 1;
            this.tableLayoutPanel29.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel29.Size = new System.Drawing.Size(175, 26);
            this.tableLayoutPanel29.TabIndex = 4;
            this.tableLayoutPanel29.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel29_Paint);
            // 
            // bColorChooser
            // 
            this.bColorChooser.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bColorChooser.BackColor = System.Drawing.Color.Transparent;
            this.bColorChooser.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.bColorChooser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bColorChooser.Image = global::HDialogs.Properties.Resources.color;
            this.bColorChooser.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.bColorChooser.Location = new System.Drawing.Point(151, 3);
            this.bColorChooser.MaximumSize = new System.Drawing.Size(20, 20);
            this.bColorChooser.MinimumSize = new System.Drawing.Size(20, 20);
            this.bColorChooser.Name = "bColorChooser";
            this.bColorChooser.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(2);
            this.bColorChooser.Size = new System.Drawing.Size(20, 20);
            this.bColorChooser.TabIndex = 0;
            this.bColorChooser.Text = "";
            this.bColorChooser.Click += new System.EventHandler(this.bColorChooser_Click);
            // 
            // colorPreview
            // 
            this.colorPreview.AutoSize = true;
            this.colorPreview.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.colorPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.colorPreview.Location = new System.Drawing.Point(5, 5);
            this.colorPreview.Margin = new System.Windows.Forms.Padding(5);
            this.colorPreview.Name = "colorPreview";
            this.colorPreview.Padding = new System.Windows.Forms.Padding(5);
            this.colorPreview.Size = new System.Drawing.Size(138, 16);
            this.colorPreview.TabIndex = 1;
            this.colorPreview.Click += new System.EventHandler(this.colorPreview_Click);
            // 
            // bToggle
            // 
            this.bToggle.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bToggle.BackColor = System.Drawing.Color.Transparent;
            this.bToggle.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.bToggle.Location = new System.Drawing.Point(3, 3);
            this.bToggle.MinimumSize = new System.Drawing.Size(0, 20);
            this.bToggle.Name = "bToggle";
            this.bToggle.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(2);
            this.bToggle.Size = new System.Drawing.Size(22, 20);
            this.bToggle.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.bToggle.TabIndex = 2;
            this.bToggle.Text = "<->";
            this.bToggle.Click += new System.EventHandler(this.bToggle_Click);
            // 
            // DLG_WU_ColorPickerForComponent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlMain);
            this.MaximumSize = new System.Drawing.Size(900, 28);
            this.Name = "DLG_WU_ColorPickerForComponent";
            this.Size = new System.Drawing.Size(379, 26);
            this.tlMain.ResumeLayout(false);
            this.tMiddlePanel.ResumeLayout(false);
            this.tMiddlePanel.PerformLayout();
            this.tableLayoutPanel29.ResumeLayout(false);
            this.tableLayoutPanel29.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tlMain;
        private EvnoroComponents.VelranexButton bToggle;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel29;
        private EvnoroComponents.VelranexButton bColorChooser;
        private System.Windows.Forms.Label colorPreview;
        private System.Windows.Forms.TableLayoutPanel tMiddlePanel;
        private System.Windows.Forms.ComboBox cbPrefix;
        private EvnoroComponents.VelranexTextBox tbCode;
        private EvnoroComponents.VelranexButton bChoose;
        private System.Windows.Forms.Label dbColorPreview;
    }
}

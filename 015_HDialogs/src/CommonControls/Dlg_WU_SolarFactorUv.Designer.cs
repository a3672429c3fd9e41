namespace HDialogs.CommonControls
{
    partial class Dlg_WU_SolarFactorUv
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dlg_WU_SolarFactorUv));
            this.tlSolarFactor = new System.Windows.Forms.TableLayoutPanel();
            this.lAlphaUnit = new EvnoroComponents.VelranexLabel();
            this.lAlpha = new EvnoroComponents.VelranexLabel();
            this.lGUnit = new EvnoroComponents.VelranexLabel();
            this.lG = new EvnoroComponents.VelranexLabel();
            this.lTIUnit = new EvnoroComponents.VelranexLabel();
            this.lTI = new EvnoroComponents.VelranexLabel();
            this.lUgUnit = new EvnoroComponents.VelranexLabel();
            this.lUg = new EvnoroComponents.VelranexLabel();
            this.lPSIUnit = new EvnoroComponents.VelranexLabel();
            this.lPsi = new EvnoroComponents.VelranexLabel();
            this.bPsiHelp = new EvnoroComponents.VelranexButton();
            this.bUgHelp = new EvnoroComponents.VelranexButton();
            this.bAlphaHelp = new EvnoroComponents.VelranexButton();
            this.cbPsi = new System.Windows.Forms.ComboBox();
            this.cbUg = new System.Windows.Forms.ComboBox();
            this.dtbTI = new EvnoroComponents.VelranexDecimalTextBox();
            this.dtbG = new EvnoroComponents.VelranexDecimalTextBox();
            this.cbAlpha = new System.Windows.Forms.ComboBox();
            this.lAlphaFromSurfaceFinish = new EvnoroComponents.VelranexLabel();
            this.ttToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tlSolarFactor.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlSolarFactor
            // 
            this.tlSolarFactor.AutoSize = true;
            this.tlSolarFactor.ColumnCount = 5;
            this.tlSolarFactor.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlSolarFactor.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlSolarFactor.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlSolarFactor.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlSolarFactor.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlSolarFactor.Controls.Add(this.lAlphaUnit, 3, 4);
            this.tlSolarFactor.Controls.Add(this.lAlpha, 0, 4);
            this.tlSolarFactor.Controls.Add(this.lGUnit, 3, 3);
            this.tlSolarFactor.Controls.Add(this.lG, 0, 3);
            this.tlSolarFactor.Controls.Add(this.lTIUnit, 3, 2);
            this.tlSolarFactor.Controls.Add(this.lTI, 0, 2);
            this.tlSolarFactor.Controls.Add(this.lUgUnit, 3, 1);
            this.tlSolarFactor.Controls.Add(this.lUg, 0, 1);
            this.tlSolarFactor.Controls.Add(this.lPSIUnit, 3, 0);
            this.tlSolarFactor.Controls.Add(this.lPsi, 0, 0);
            this.tlSolarFactor.Controls.Add(this.bPsiHelp, 1, 0);
            this.tlSolarFactor.Controls.Add(this.bUgHelp, 1, 1);
            this.tlSolarFactor.Controls.Add(this.bAlphaHelp, 1, 4);
            this.tlSolarFactor.Controls.Add(this.cbPsi, 2, 0);
            this.tlSolarFactor.Controls.Add(this.cbUg, 2, 1);
            this.tlSolarFactor.Controls.Add(this.dtbTI, 2, 2);
            this.tlSolarFactor.Controls.Add(this.dtbG, 2, 3);
            this.tlSolarFactor.Controls.Add(this.cbAlpha, 2, 4);
            this.tlSolarFactor.Controls.Add(this.lAlphaFromSurfaceFinish, 0, 5);
            this.tlSolarFactor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlSolarFactor.Location = new System.Drawing.Point(0, 0);
            this.tlSolarFactor.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tlSolarFactor.Name = "tlSolarFactor";
            this.tlSolarFactor.RowCount = 7;
            this.tlSolarFactor.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlSolarFactor.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlSolarFactor.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlSolarFactor.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlSolarFactor.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlSolarFactor.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlSolarFactor.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlSolarFactor.Size = new System.Drawing.Size(383, 231);
            this.tlSolarFactor.TabIndex = 0;
            // 
            // lAlphaUnit
            // 
            this.lAlphaUnit.AutoSize = true;
            this.lAlphaUnit.BackColor = System.Drawing.Color.Transparent;
            this.lAlphaUnit.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lAlphaUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lAlphaUnit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.lAlphaUnit.Location = new System.Drawing.Point(337, 136);
            this.lAlphaUnit.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lAlphaUnit.MinimumSize = new System.Drawing.Size(0, 18);
            this.lAlphaUnit.Name = "lAlphaUnit";
            this.lAlphaUnit.Size = new System.Drawing.Size(38, 18);
            this.lAlphaUnit.TabIndex = 31;
            this.lAlphaUnit.Text = "W/mK";
            // 
            // lAlpha
            // 
            this.lAlpha.AutoSize = true;
            this.lAlpha.BackColor = System.Drawing.Color.Transparent;
            this.lAlpha.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lAlpha.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lAlpha.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.lAlpha.Location = new System.Drawing.Point(4, 136);
            this.lAlpha.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lAlpha.MinimumSize = new System.Drawing.Size(0, 18);
            this.lAlpha.Name = "lAlpha";
            this.lAlpha.Size = new System.Drawing.Size(57, 18);
            this.lAlpha.TabIndex = 16;
            this.lAlpha.Text = "Alpha PS";
            // 
            // lGUnit
            // 
            this.lGUnit.AutoSize = true;
            this.lGUnit.BackColor = System.Drawing.Color.Transparent;
            this.lGUnit.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lGUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lGUnit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.lGUnit.Location = new System.Drawing.Point(337, 103);
            this.lGUnit.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lGUnit.MinimumSize = new System.Drawing.Size(0, 18);
            this.lGUnit.Name = "lGUnit";
            this.lGUnit.Size = new System.Drawing.Size(14, 18);
            this.lGUnit.TabIndex = 15;
            this.lGUnit.Text = "%";
            // 
            // lG
            // 
            this.lG.AutoSize = true;
            this.lG.BackColor = System.Drawing.Color.Transparent;
            this.lG.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lG.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lG.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.lG.Location = new System.Drawing.Point(4, 103);
            this.lG.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lG.MinimumSize = new System.Drawing.Size(0, 18);
            this.lG.Name = "lG";
            this.lG.Size = new System.Drawing.Size(13, 18);
            this.lG.TabIndex = 12;
            this.lG.Text = "g:";
            // 
            // lTIUnit
            // 
            this.lTIUnit.AutoSize = true;
            this.lTIUnit.BackColor = System.Drawing.Color.Transparent;
            this.lTIUnit.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lTIUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lTIUnit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.lTIUnit.Location = new System.Drawing.Point(337, 70);
            this.lTIUnit.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lTIUnit.MinimumSize = new System.Drawing.Size(0, 18);
            this.lTIUnit.Name = "lTIUnit";
            this.lTIUnit.Size = new System.Drawing.Size(14, 18);
            this.lTIUnit.TabIndex = 11;
            this.lTIUnit.Text = "%";
            // 
            // lTI
            // 
            this.lTI.AutoSize = true;
            this.lTI.BackColor = System.Drawing.Color.Transparent;
            this.lTI.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lTI.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lTI.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.lTI.Location = new System.Drawing.Point(4, 70);
            this.lTI.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lTI.MinimumSize = new System.Drawing.Size(0, 18);
            this.lTI.Name = "lTI";
            this.lTI.Size = new System.Drawing.Size(18, 18);
            this.lTI.TabIndex = 8;
            this.lTI.Text = "TI:";
            // 
            // lUgUnit
            // 
            this.lUgUnit.AutoSize = true;
            this.lUgUnit.BackColor = System.Drawing.Color.Transparent;
            this.lUgUnit.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lUgUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lUgUnit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.lUgUnit.Location = new System.Drawing.Point(337, 37);
            this.lUgUnit.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lUgUnit.MinimumSize = new System.Drawing.Size(0, 18);
            this.lUgUnit.Name = "lUgUnit";
            this.lUgUnit.Size = new System.Drawing.Size(42, 18);
            this.lUgUnit.TabIndex = 7;
            this.lUgUnit.Text = "W/m²K";
            // 
            // lUg
            // 
            this.lUg.AutoSize = true;
            this.lUg.BackColor = System.Drawing.Color.Transparent;
            this.lUg.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lUg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lUg.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.lUg.Location = new System.Drawing.Point(4, 37);
            this.lUg.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lUg.MinimumSize = new System.Drawing.Size(0, 18);
            this.lUg.Name = "lUg";
            this.lUg.Size = new System.Drawing.Size(23, 18);
            this.lUg.TabIndex = 4;
            this.lUg.Text = "Up:";
            // 
            // lPSIUnit
            // 
            this.lPSIUnit.AutoSize = true;
            this.lPSIUnit.BackColor = System.Drawing.Color.Transparent;
            this.lPSIUnit.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lPSIUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lPSIUnit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.lPSIUnit.Location = new System.Drawing.Point(337, 4);
            this.lPSIUnit.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lPSIUnit.MinimumSize = new System.Drawing.Size(0, 18);
            this.lPSIUnit.Name = "lPSIUnit";
            this.lPSIUnit.Size = new System.Drawing.Size(38, 18);
            this.lPSIUnit.TabIndex = 3;
            this.lPSIUnit.Text = "W/mK";
            // 
            // lPsi
            // 
            this.lPsi.AutoSize = true;
            this.lPsi.BackColor = System.Drawing.Color.Transparent;
            this.lPsi.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lPsi.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lPsi.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.lPsi.Location = new System.Drawing.Point(4, 4);
            this.lPsi.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lPsi.MaximumSize = new System.Drawing.Size(0, 39);
            this.lPsi.MinimumSize = new System.Drawing.Size(0, 18);
            this.lPsi.Name = "lPsi";
            this.lPsi.Size = new System.Drawing.Size(24, 17);
            this.lPsi.TabIndex = 0;
            this.lPsi.Text = "Psi:";
            // 
            // bPsiHelp
            // 
            this.bPsiHelp.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bPsiHelp.AutoSize = true;
            this.bPsiHelp.BackColor = System.Drawing.Color.Transparent;
            this.bPsiHelp.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.bPsiHelp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bPsiHelp.Image = ((System.Drawing.Image)(resources.GetObject("bPsiHelp.Image")));
            this.bPsiHelp.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.bPsiHelp.Location = new System.Drawing.Point(102, 4);
            this.bPsiHelp.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.bPsiHelp.MaximumSize = new System.Drawing.Size(27, 25);
            this.bPsiHelp.MinimumSize = new System.Drawing.Size(27, 25);
            this.bPsiHelp.Name = "bPsiHelp";
            this.bPsiHelp.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(2);
            this.bPsiHelp.Size = new System.Drawing.Size(27, 25);
            this.bPsiHelp.TabIndex = 17;
            this.bPsiHelp.Text = "VelranexButton";
            this.bPsiHelp.Click += new System.EventHandler(this.bPsiHelp_Click);
            // 
            // bUgHelp
            // 
            this.bUgHelp.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bUgHelp.AutoSize = true;
            this.bUgHelp.BackColor = System.Drawing.Color.Transparent;
            this.bUgHelp.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.bUgHelp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bUgHelp.Image = ((System.Drawing.Image)(resources.GetObject("bUgHelp.Image")));
            this.bUgHelp.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.bUgHelp.Location = new System.Drawing.Point(102, 37);
            this.bUgHelp.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.bUgHelp.MaximumSize = new System.Drawing.Size(27, 25);
            this.bUgHelp.MinimumSize = new System.Drawing.Size(27, 25);
            this.bUgHelp.Name = "bUgHelp";
            this.bUgHelp.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(2);
            this.bUgHelp.Size = new System.Drawing.Size(27, 25);
            this.bUgHelp.TabIndex = 18;
            this.bUgHelp.Text = "VelranexButton";
            this.bUgHelp.Click += new System.EventHandler(this.bUgHelp_Click);
            // 
            // bAlphaHelp
            // 
            this.bAlphaHelp.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bAlphaHelp.AutoSize = true;
            this.bAlphaHelp.BackColor = System.Drawing.Color.Transparent;
            this.bAlphaHelp.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.bAlphaHelp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bAlphaHelp.Image = ((System.Drawing.Image)(resources.GetObject("bAlphaHelp.Image")));
            this.bAlphaHelp.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.bAlphaHelp.Location = new System.Drawing.Point(102, 136);
            this.bAlphaHelp.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.bAlphaHelp.MaximumSize = new System.Drawing.Size(27, 25);
            this.bAlphaHelp.MinimumSize = new System.Drawing.Size(27, 25);
            this.bAlphaHelp.Name = "bAlphaHelp";
            this.bAlphaHelp.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(2);
            this.bAlphaHelp.Size = new System.Drawing.Size(27, 25);
            this.bAlphaHelp.TabIndex = 19;
            this.bAlphaHelp.Text = "VelranexButton";
            this.bAlphaHelp.Click += new System.EventHandler(this.bAlphaHelp_Click);
            // 
            // cbPsi
            // 
            this.cbPsi.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbPsi.FormattingEnabled = true;
            this.cbPsi.Location = new System.Drawing.Point(137, 4);
            this.cbPsi.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cbPsi.Name = "cbPsi";
            this.cbPsi.Size = new System.Drawing.Size(192, 24);
            this.cbPsi.TabIndex = 20;
            this.cbPsi.DropDown += new System.EventHandler(this.Cb_DropDown);
            this.cbPsi.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbPsi_KeyPress);
            this.cbPsi.Leave += new System.EventHandler(this.cbPsi_Leave);
            // 
            // cbUg
            // 
            this.cbUg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbUg.FormattingEnabled = true;
            this.cbUg.Location = new System.Drawing.Point(137, 37);
            this.cbUg.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cbUg.Name = "cbUg";
            this.cbUg.Size = new System.Drawing.Size(192, 24);
            this.cbUg.TabIndex = 21;
            this.cbUg.DropDown += new System.EventHandler(this.Cb_DropDown);
            this.cbUg.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbUg_KeyPress);
            this.cbUg.Leave += new System.EventHandler(this.cbUg_Leave);
            // 
            // dtbTI
            // 
            this.dtbTI.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.dtbTI.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dtbTI.DisabledBackColor = System.Drawing.Color.White;
            this.dtbTI.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtbTI.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.dtbTI.Location = new System.Drawing.Point(137, 70);
            this.dtbTI.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.dtbTI.MinimumSize = new System.Drawing.Size(5, 25);
            this.dtbTI.Name = "dtbTI";
            this.dtbTI.Size = new System.Drawing.Size(192, 25);
            this.dtbTI.TabIndex = 22;
            this.dtbTI.Text = "0.00";
            this.dtbTI.Value = 0D;
            this.dtbTI.WordWrap = false;
            this.dtbTI.TextChanged += new System.EventHandler(this.dtbTI_TextChanged);
            // 
            // dtbG
            // 
            this.dtbG.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.dtbG.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dtbG.DisabledBackColor = System.Drawing.Color.White;
            this.dtbG.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtbG.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.dtbG.Location = new System.Drawing.Point(137, 103);
            this.dtbG.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.dtbG.MinimumSize = new System.Drawing.Size(5, 25);
            this.dtbG.Name = "dtbG";
            this.dtbG.Size = new System.Drawing.Size(192, 25);
            this.dtbG.TabIndex = 23;
            this.dtbG.Text = "0.00";
            this.dtbG.Value = 0D;
            this.dtbG.WordWrap = false;
            // 
            // cbAlpha
            // 
            this.cbAlpha.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbAlpha.FormattingEnabled = true;
            this.cbAlpha.Location = new System.Drawing.Point(137, 136);
            this.cbAlpha.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cbAlpha.Name = "cbAlpha";
            this.cbAlpha.Size = new System.Drawing.Size(192, 24);
            this.cbAlpha.TabIndex = 24;
            this.cbAlpha.DropDown += new System.EventHandler(this.Cb_DropDown);
            this.cbAlpha.Leave += new System.EventHandler(this.cbAlpha_Leave);
            // 
            // lAlphaFromSurfaceFinish
            // 
            this.lAlphaFromSurfaceFinish.AutoSize = true;
            this.lAlphaFromSurfaceFinish.BackColor = System.Drawing.Color.Transparent;
            this.lAlphaFromSurfaceFinish.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.tlSolarFactor.SetColumnSpan(this.lAlphaFromSurfaceFinish, 5);
            this.lAlphaFromSurfaceFinish.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lAlphaFromSurfaceFinish.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.lAlphaFromSurfaceFinish.Location = new System.Drawing.Point(4, 169);
            this.lAlphaFromSurfaceFinish.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lAlphaFromSurfaceFinish.MinimumSize = new System.Drawing.Size(0, 18);
            this.lAlphaFromSurfaceFinish.Name = "lAlphaFromSurfaceFinish";
            this.lAlphaFromSurfaceFinish.Size = new System.Drawing.Size(145, 18);
            this.lAlphaFromSurfaceFinish.TabIndex = 32;
            this.lAlphaFromSurfaceFinish.Text = "Alpha from surface finish";
            this.lAlphaFromSurfaceFinish.Visible = false;
            // 
            // Dlg_WU_SolarFactorUv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.tlSolarFactor);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "Dlg_WU_SolarFactorUv";
            this.Size = new System.Drawing.Size(383, 231);
            this.tlSolarFactor.ResumeLayout(false);
            this.tlSolarFactor.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlSolarFactor;
        private EvnoroComponents.VelranexLabel lPsi;
        private EvnoroComponents.VelranexLabel lAlpha;
        private EvnoroComponents.VelranexLabel lGUnit;
        private EvnoroComponents.VelranexLabel lG;
        private EvnoroComponents.VelranexLabel lTIUnit;
        private EvnoroComponents.VelranexLabel lTI;
        private EvnoroComponents.VelranexLabel lUgUnit;
        private EvnoroComponents.VelranexLabel lUg;
        private EvnoroComponents.VelranexLabel lPSIUnit;
        private EvnoroComponents.VelranexLabel lAlphaUnit;
        private EvnoroComponents.VelranexButton bPsiHelp;
        private EvnoroComponents.VelranexButton bUgHelp;
        private EvnoroComponents.VelranexButton bAlphaHelp;
        private System.Windows.Forms.ComboBox cbPsi;
        private System.Windows.Forms.ComboBox cbUg;
        private EvnoroComponents.VelranexDecimalTextBox dtbTI;
        private EvnoroComponents.VelranexDecimalTextBox dtbG;
        private System.Windows.Forms.ComboBox cbAlpha;
        private EvnoroComponents.VelranexLabel lAlphaFromSurfaceFinish;
        private System.Windows.Forms.ToolTip ttToolTip;
    }
}

namespace FwkEditor3D.Forms
{
    partial class PergolaBlockPanel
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
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("__PergolaSimpleStandalone", 0);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PergolaBlockPanel));
            this.lv_blocks = new System.Windows.Forms.ListView();
            this.il_LargeIcons = new System.Windows.Forms.ImageList(this.components);
            this.il_SmallIcons = new System.Windows.Forms.ImageList(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.pbtnExplode = new System.Windows.Forms.RadioButton();
            this.rbtnSelect = new System.Windows.Forms.RadioButton();
            this.lb_parameters = new System.Windows.Forms.Label();
            this.cb_parameters = new System.Windows.Forms.Panel();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lv_blocks
            // 
            this.lv_blocks.Dock = System.Windows.Forms.DockStyle.Fill;
            listViewItem1.Tag = "PergolaMain";
            listViewItem1.ToolTipText = "__PergolaSimpleStandalone";
            this.lv_blocks.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1});
            this.lv_blocks.LargeImageList = this.il_LargeIcons;
            this.lv_blocks.Location = new System.Drawing.Point(0, 60);
            this.lv_blocks.Name = "lv_blocks";
            this.lv_blocks.Size = new System.Drawing.Size(665, 403);
            this.lv_blocks.SmallImageList = this.il_SmallIcons;
            this.lv_blocks.TabIndex = 38;
            this.lv_blocks.UseCompatibleStateImageBehavior = false;
            this.lv_blocks.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lv_blocks_MouseClick);
            this.lv_blocks.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lv_blocks_MouseDoubleClick);
            // 
            // il_LargeIcons
            // 
            this.il_LargeIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("il_LargeIcons.ImageStream")));
            this.il_LargeIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.il_LargeIcons.Images.SetKeyName(0, "PergolaSimpleStandalone.png");
            this.il_LargeIcons.Images.SetKeyName(1, "");
            this.il_LargeIcons.Images.SetKeyName(2, "");
            this.il_LargeIcons.Images.SetKeyName(3, "");
            this.il_LargeIcons.Images.SetKeyName(4, "");
            // 
            // il_SmallIcons
            // 
            this.il_SmallIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("il_SmallIcons.ImageStream")));
            this.il_SmallIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.il_SmallIcons.Images.SetKeyName(0, "BB_01.png");
            this.il_SmallIcons.Images.SetKeyName(1, "BB_02.png");
            this.il_SmallIcons.Images.SetKeyName(2, "BB_04.png");
            this.il_SmallIcons.Images.SetKeyName(3, "BB_05.png");
            this.il_SmallIcons.Images.SetKeyName(4, "BB_06.png");
            this.il_SmallIcons.Images.SetKeyName(5, "BB_07.png");
            this.il_SmallIcons.Images.SetKeyName(6, "BB_08.png");
            this.il_SmallIcons.Images.SetKeyName(7, "BB_09.png");
            this.il_SmallIcons.Images.SetKeyName(8, "BB_10.png");
            this.il_SmallIcons.Images.SetKeyName(9, "BB_11.png");
            this.il_SmallIcons.Images.SetKeyName(10, "BB_12.png");
            this.il_SmallIcons.Images.SetKeyName(11, "BB_14.png");
            this.il_SmallIcons.Images.SetKeyName(12, "BB_15.png");
            this.il_SmallIcons.Images.SetKeyName(13, "BB_16.png");
            this.il_SmallIcons.Images.SetKeyName(14, "BB_17.png");
            this.il_SmallIcons.Images.SetKeyName(15, "BB_18.png");
            this.il_SmallIcons.Images.SetKeyName(16, "BB_20.png");
            this.il_SmallIcons.Images.SetKeyName(17, "BB_22.png");
            this.il_SmallIcons.Images.SetKeyName(18, "BB_23.png");
            this.il_SmallIcons.Images.SetKeyName(19, "BB_24.png");
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Controls.Add(this.pbtnExplode);
            this.panel2.Controls.Add(this.rbtnSelect);
            this.panel2.Controls.Add(this.lb_parameters);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(665, 60);
            this.panel2.TabIndex = 40;
            // 
            // pbtnExplode
            // 
            this.pbtnExplode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbtnExplode.Appearance = System.Windows.Forms.Appearance.Button;
            this.pbtnExplode.FlatAppearance.BorderSize = 0;
            this.pbtnExplode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pbtnExplode.Image = global::FwkEditor3D.Properties.Resources.Delete_32;
            this.pbtnExplode.Location = new System.Drawing.Point(630, 9);
            this.pbtnExplode.Name = "pbtnExplode";
            this.pbtnExplode.Size = new System.Drawing.Size(32, 32);
            this.pbtnExplode.TabIndex = 1;
            this.pbtnExplode.TabStop = true;
            this.pbtnExplode.UseVisualStyleBackColor = true;
            this.pbtnExplode.Click += new System.EventHandler(this.pbtnExplode_Click);
            // 
            // rbtnSelect
            // 
            this.rbtnSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rbtnSelect.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbtnSelect.FlatAppearance.BorderSize = 0;
            this.rbtnSelect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbtnSelect.Image = ((System.Drawing.Image)(resources.GetObject("rbtnSelect.Image")));
            this.rbtnSelect.Location = new System.Drawing.Point(592, 9);
            this.rbtnSelect.Name = "rbtnSelect";
            this.rbtnSelect.Size = new System.Drawing.Size(32, 32);
            this.rbtnSelect.TabIndex = 0;
            this.rbtnSelect.TabStop = true;
            this.rbtnSelect.UseVisualStyleBackColor = true;
            // 
            // lb_parameters
            // 
            this.lb_parameters.AutoSize = true;
            this.lb_parameters.BackColor = System.Drawing.Color.Transparent;
            this.lb_parameters.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_parameters.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lb_parameters.Location = new System.Drawing.Point(3, 4);
            this.lb_parameters.Name = "lb_parameters";
            this.lb_parameters.Size = new System.Drawing.Size(146, 20);
            this.lb_parameters.TabIndex = 30;
            this.lb_parameters.Text = "__Pergola blocks";
            // 
            // cb_parameters
            // 
            this.cb_parameters.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.cb_parameters.Location = new System.Drawing.Point(0, 463);
            this.cb_parameters.Name = "cb_parameters";
            this.cb_parameters.Size = new System.Drawing.Size(665, 100);
            this.cb_parameters.TabIndex = 39;
            // 
            // PergolaBlockPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lv_blocks);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.cb_parameters);
            this.Name = "PergolaBlockPanel";
            this.Size = new System.Drawing.Size(665, 563);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView lv_blocks;
        private System.Windows.Forms.ImageList il_LargeIcons;
        private System.Windows.Forms.ImageList il_SmallIcons;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton pbtnExplode;
        private System.Windows.Forms.RadioButton rbtnSelect;
        private System.Windows.Forms.Label lb_parameters;
        private System.Windows.Forms.Panel cb_parameters;
    }
}

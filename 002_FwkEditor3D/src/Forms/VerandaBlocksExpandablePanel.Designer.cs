namespace FwkEditor3D.Forms
{
    partial class VerandaBlocksExpandablePanel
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
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {
            "Simple shed",
            "Simple shed"}, 0);
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("Faceted end", 1);
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("L-shape shed negative", 5);
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem("L-shape shed positive", 6);
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem("T-shape", 7);
            System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem("Faceted end symmetrical", 8);
            System.Windows.Forms.ListViewItem listViewItem7 = new System.Windows.Forms.ListViewItem("Simple gable", 9);
            System.Windows.Forms.ListViewItem listViewItem8 = new System.Windows.Forms.ListViewItem("Shed corner", 10);
            System.Windows.Forms.ListViewItem listViewItem9 = new System.Windows.Forms.ListViewItem("Simple hipped", 11);
            System.Windows.Forms.ListViewItem listViewItem10 = new System.Windows.Forms.ListViewItem("L-shape with gable right", 12);
            System.Windows.Forms.ListViewItem listViewItem11 = new System.Windows.Forms.ListViewItem("L-shape with gable left", 13);
            System.Windows.Forms.ListViewItem listViewItem12 = new System.Windows.Forms.ListViewItem("Parametric faceted end symmetrical", 14);
            System.Windows.Forms.ListViewItem listViewItem13 = new System.Windows.Forms.ListViewItem("Parametric faceted end", 15);
            System.Windows.Forms.ListViewItem listViewItem14 = new System.Windows.Forms.ListViewItem("45 deg. asymmetrical left", 18);
            System.Windows.Forms.ListViewItem listViewItem15 = new System.Windows.Forms.ListViewItem("45 deg. asymmetrical right", 19);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VerandaBlocksExpandablePanel));
            this.lv_blocks = new System.Windows.Forms.ListView();
            this.il_LargeIcons = new System.Windows.Forms.ImageList(this.components);
            this.il_SmallIcons = new System.Windows.Forms.ImageList(this.components);
            this.lb_parameters = new System.Windows.Forms.Label();
            this.rb_floorDimensions = new System.Windows.Forms.RadioButton();
            this.rb_roofDimensions = new System.Windows.Forms.RadioButton();
            this.cb_parameters = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pbtnExplode = new System.Windows.Forms.RadioButton();
            this.rbtnSelect = new System.Windows.Forms.RadioButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // lv_blocks
            // 
            this.lv_blocks.Dock = System.Windows.Forms.DockStyle.Fill;
            listViewItem1.Tag = "PB001";
            listViewItem1.ToolTipText = "Simple shed";
            listViewItem2.Tag = "PB002";
            listViewItem2.ToolTipText = "Faceted end";
            listViewItem3.Tag = "PB007";
            listViewItem3.ToolTipText = "L-shape shed negative";
            listViewItem4.Tag = "PB008";
            listViewItem4.ToolTipText = "L-shape shed positive";
            listViewItem5.Tag = "PB009";
            listViewItem5.ToolTipText = "T-shape";
            listViewItem6.Tag = "PB010";
            listViewItem6.ToolTipText = "Faceted end symmetrical";
            listViewItem7.Tag = "PB011";
            listViewItem7.ToolTipText = "Simple gable";
            listViewItem8.Tag = "PB012";
            listViewItem8.ToolTipText = "Shed corner";
            listViewItem9.Tag = "PB014";
            listViewItem9.ToolTipText = "Simple hipped";
            listViewItem10.Tag = "PB015";
            listViewItem10.ToolTipText = "L-shape with gable right";
            listViewItem11.Tag = "PB016";
            listViewItem11.ToolTipText = "L-shape with gable left";
            listViewItem12.Tag = "PB017";
            listViewItem12.ToolTipText = "Parametric faceted end symmetrical";
            listViewItem13.Tag = "PB018";
            listViewItem13.ToolTipText = "Parametric faceted end";
            listViewItem14.Tag = "PB023";
            listViewItem14.ToolTipText = "45 deg. asymmetrical left";
            listViewItem15.Tag = "PB024";
            listViewItem15.ToolTipText = "45 deg. asymmetrical right";
            this.lv_blocks.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3,
            listViewItem4,
            listViewItem5,
            listViewItem6,
            listViewItem7,
            listViewItem8,
            listViewItem9,
            listViewItem10,
            listViewItem11,
            listViewItem12,
            listViewItem13,
            listViewItem14,
            listViewItem15});
            this.lv_blocks.LargeImageList = this.il_LargeIcons;
            this.lv_blocks.Location = new System.Drawing.Point(0, 60);
            this.lv_blocks.Name = "lv_blocks";
            this.lv_blocks.Size = new System.Drawing.Size(882, 463);
            this.lv_blocks.SmallImageList = this.il_SmallIcons;
            this.lv_blocks.TabIndex = 4;
            this.lv_blocks.UseCompatibleStateImageBehavior = false;
            this.lv_blocks.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lv_blocks_MouseClick);
            this.lv_blocks.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lv_blocks_MouseDoubleClick);
            // 
            // il_LargeIcons
            // 
            this.il_LargeIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("il_LargeIcons.ImageStream")));
            this.il_LargeIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.il_LargeIcons.Images.SetKeyName(0, "BB_01.png");
            this.il_LargeIcons.Images.SetKeyName(1, "BB_02.png");
            this.il_LargeIcons.Images.SetKeyName(2, "BB_04.png");
            this.il_LargeIcons.Images.SetKeyName(3, "BB_05.png");
            this.il_LargeIcons.Images.SetKeyName(4, "BB_06.png");
            this.il_LargeIcons.Images.SetKeyName(5, "BB_07.png");
            this.il_LargeIcons.Images.SetKeyName(6, "BB_08.png");
            this.il_LargeIcons.Images.SetKeyName(7, "BB_09.png");
            this.il_LargeIcons.Images.SetKeyName(8, "BB_10.png");
            this.il_LargeIcons.Images.SetKeyName(9, "BB_11.png");
            this.il_LargeIcons.Images.SetKeyName(10, "BB_12.png");
            this.il_LargeIcons.Images.SetKeyName(11, "BB_14.png");
            this.il_LargeIcons.Images.SetKeyName(12, "BB_15.png");
            this.il_LargeIcons.Images.SetKeyName(13, "BB_16.png");
            this.il_LargeIcons.Images.SetKeyName(14, "BB_17.png");
            this.il_LargeIcons.Images.SetKeyName(15, "BB_18.png");
            this.il_LargeIcons.Images.SetKeyName(16, "BB_20.png");
            this.il_LargeIcons.Images.SetKeyName(17, "BB_22.png");
            this.il_LargeIcons.Images.SetKeyName(18, "BB_23.png");
            this.il_LargeIcons.Images.SetKeyName(19, "BB_24.png");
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
            // lb_parameters
            // 
            this.lb_parameters.AutoSize = true;
            this.lb_parameters.BackColor = System.Drawing.Color.Transparent;
            this.lb_parameters.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_parameters.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lb_parameters.Location = new System.Drawing.Point(3, 4);
            this.lb_parameters.Name = "lb_parameters";
            this.lb_parameters.Size = new System.Drawing.Size(82, 20);
            this.lb_parameters.TabIndex = 30;
            this.lb_parameters.Text = "__Blocks";
            // 
            // rb_floorDimensions
            // 
            this.rb_floorDimensions.AutoSize = true;
            this.rb_floorDimensions.Location = new System.Drawing.Point(3, 3);
            this.rb_floorDimensions.Name = "rb_floorDimensions";
            this.rb_floorDimensions.Size = new System.Drawing.Size(103, 17);
            this.rb_floorDimensions.TabIndex = 33;
            this.rb_floorDimensions.TabStop = true;
            this.rb_floorDimensions.Text = "Floor dimensions";
            this.rb_floorDimensions.UseVisualStyleBackColor = true;
            this.rb_floorDimensions.CheckedChanged += new System.EventHandler(this.rb_floorDimensions_CheckedChanged);
            // 
            // rb_roofDimensions
            // 
            this.rb_roofDimensions.AutoSize = true;
            this.rb_roofDimensions.Location = new System.Drawing.Point(3, 26);
            this.rb_roofDimensions.Name = "rb_roofDimensions";
            this.rb_roofDimensions.Size = new System.Drawing.Size(103, 17);
            this.rb_roofDimensions.TabIndex = 34;
            this.rb_roofDimensions.TabStop = true;
            this.rb_roofDimensions.Text = "Roof dimensions";
            this.rb_roofDimensions.UseVisualStyleBackColor = true;
            this.rb_roofDimensions.CheckedChanged += new System.EventHandler(this.rb_roofDimensions_CheckedChanged);
            // 
            // cb_parameters
            // 
            this.cb_parameters.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.cb_parameters.Location = new System.Drawing.Point(0, 575);
            this.cb_parameters.Name = "cb_parameters";
            this.cb_parameters.Size = new System.Drawing.Size(882, 100);
            this.cb_parameters.TabIndex = 35;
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
            this.panel2.Size = new System.Drawing.Size(882, 60);
            this.panel2.TabIndex = 36;
            // 
            // pbtnExplode
            // 
            this.pbtnExplode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbtnExplode.Appearance = System.Windows.Forms.Appearance.Button;
            this.pbtnExplode.FlatAppearance.BorderSize = 0;
            this.pbtnExplode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pbtnExplode.Image = global::FwkEditor3D.Properties.Resources.Delete_32;
            this.pbtnExplode.Location = new System.Drawing.Point(847, 9);
            this.pbtnExplode.Name = "pbtnExplode";
            this.pbtnExplode.Size = new System.Drawing.Size(32, 32);
            this.pbtnExplode.TabIndex = 1;
            this.pbtnExplode.TabStop = true;
            this.pbtnExplode.UseVisualStyleBackColor = true;
            this.pbtnExplode.Click += new System.EventHandler(this.pbtnExplode_Click);
            this.pbtnExplode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.pbtnExplode_KeyDown);
            this.pbtnExplode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.pbtnExplode_KeyPress);
            // 
            // rbtnSelect
            // 
            this.rbtnSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rbtnSelect.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbtnSelect.FlatAppearance.BorderSize = 0;
            this.rbtnSelect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbtnSelect.Image = ((System.Drawing.Image)(resources.GetObject("rbtnSelect.Image")));
            this.rbtnSelect.Location = new System.Drawing.Point(809, 9);
            this.rbtnSelect.Name = "rbtnSelect";
            this.rbtnSelect.Size = new System.Drawing.Size(32, 32);
            this.rbtnSelect.TabIndex = 0;
            this.rbtnSelect.TabStop = true;
            this.rbtnSelect.UseVisualStyleBackColor = true;
            this.rbtnSelect.Click += new System.EventHandler(this.rbtnSelect_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.rb_floorDimensions);
            this.panel3.Controls.Add(this.rb_roofDimensions);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 523);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(882, 52);
            this.panel3.TabIndex = 37;
            // 
            // VerandaBlocksExpandablePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lv_blocks);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.cb_parameters);
            this.Name = "VerandaBlocksExpandablePanel";
            this.Size = new System.Drawing.Size(882, 675);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.ListView lv_blocks;
        private System.Windows.Forms.ImageList il_LargeIcons;
        private System.Windows.Forms.ImageList il_SmallIcons;
        private System.Windows.Forms.Label lb_parameters;
        private System.Windows.Forms.RadioButton rb_floorDimensions;
        private System.Windows.Forms.RadioButton rb_roofDimensions;
        private System.Windows.Forms.Panel cb_parameters;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton pbtnExplode;
        private System.Windows.Forms.RadioButton rbtnSelect;
        private System.Windows.Forms.Panel panel3;
    }
}

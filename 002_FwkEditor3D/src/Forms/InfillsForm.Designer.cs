namespace FwkEditor3D.Forms
{
    partial class InfillsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ContextMenuStrip cms_menu;
        private System.Windows.Forms.ToolStripMenuItem tsmi_copy;
        private System.Windows.Forms.ToolStripMenuItem tsmi_paste;
        private System.Windows.Forms.Panel p_parameters;
        private System.Windows.Forms.ImageList il_icons;
        private Presentation.Winforms.ListBox lb_Infills;
        private System.Windows.Forms.Button bt_SelectAllInfill;
        private System.Windows.Forms.Label lb_parameters;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ImageList il_pictosInfill;
        private System.Windows.Forms.RadioButton pbtnDelete;
        private System.Windows.Forms.ToolTip tt_tooltip;
        private System.Windows.Forms.ToolStripMenuItem tsmi_cut;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Presentation.Winforms.ListBoxItemFactory<Presentation.Winforms.ListBoxItemDefault> listBoxItemFactory1 = new Presentation.Winforms.ListBoxItemFactory<Presentation.Winforms.ListBoxItemDefault>();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InfillsForm));
            this.cms_menu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmi_cut = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_copy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_paste = new System.Windows.Forms.ToolStripMenuItem();
            this.lb_Infills = new Presentation.Winforms.ListBox();
            this.p_parameters = new System.Windows.Forms.Panel();
            this.il_icons = new System.Windows.Forms.ImageList(this.components);
            this.lb_parameters = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pbtnDelete = new System.Windows.Forms.RadioButton();
            this.bt_SelectAllInfill = new System.Windows.Forms.Button();
            this.il_pictosInfill = new System.Windows.Forms.ImageList(this.components);
            this.tt_tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.cms_menu.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cms_menu
            // 
            this.cms_menu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.cms_menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_cut,
            this.tsmi_copy,
            this.tsmi_paste});
            this.cms_menu.Name = "cms_menu";
            this.cms_menu.Size = new System.Drawing.Size(103, 70);
            this.cms_menu.Opening += new System.ComponentModel.CancelEventHandler(this.cms_menu_Opening);
            // 
            // tsmi_cut
            // 
            this.tsmi_cut.Name = "tsmi_cut";
            this.tsmi_cut.Size = new System.Drawing.Size(102, 22);
            this.tsmi_cut.Text = "Cut";
            this.tsmi_cut.Click += new System.EventHandler(this.tsmi_Cut_Click);
            // 
            // tsmi_copy
            // 
            this.tsmi_copy.Name = "tsmi_copy";
            this.tsmi_copy.Size = new System.Drawing.Size(102, 22);
            this.tsmi_copy.Text = "Copy";
            this.tsmi_copy.Click += new System.EventHandler(this.tsmi_copy_Click);
            // 
            // tsmi_paste
            // 
            this.tsmi_paste.Name = "tsmi_paste";
            this.tsmi_paste.Size = new System.Drawing.Size(102, 22);
            this.tsmi_paste.Text = "Paste";
            this.tsmi_paste.Click += new System.EventHandler(this.tsmi_appendBuffer_Click);
            // 
            // lb_Infills
            // 
            this.lb_Infills.AddButtonVisible = true;
            this.lb_Infills.AutoSize = true;
            this.lb_Infills.BackColor = System.Drawing.SystemColors.Window;
            this.lb_Infills.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lb_Infills.CheckBoxVisible = false;
            this.lb_Infills.ContextMenuStrip = this.cms_menu;
            this.lb_Infills.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_Infills.Factory = listBoxItemFactory1;
            this.lb_Infills.ItemContextMenuStrip = this.cms_menu;
            this.lb_Infills.Location = new System.Drawing.Point(0, 44);
            this.lb_Infills.Margin = new System.Windows.Forms.Padding(4);
            this.lb_Infills.MousedItem = null;
            this.lb_Infills.MultiSelection = true;
            this.lb_Infills.Name = "lb_Infills";
            this.lb_Infills.Objects = null;
            this.lb_Infills.Size = new System.Drawing.Size(170, 457);
            this.lb_Infills.TabIndex = 24;
            this.lb_Infills.ItemInitialized += new System.EventHandler(this.lb_Infills_ItemInitialized);
            this.lb_Infills.AddItemClick += new System.EventHandler(this.lb_Infills_AddItemClick);
            // 
            // p_parameters
            // 
            this.p_parameters.AutoSize = true;
            this.p_parameters.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.p_parameters.Location = new System.Drawing.Point(0, 501);
            this.p_parameters.MinimumSize = new System.Drawing.Size(0, 98);
            this.p_parameters.Name = "p_parameters";
            this.p_parameters.Size = new System.Drawing.Size(170, 98);
            this.p_parameters.TabIndex = 20;
            // 
            // il_icons
            // 
            this.il_icons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("il_icons.ImageStream")));
            this.il_icons.TransparentColor = System.Drawing.Color.Transparent;
            this.il_icons.Images.SetKeyName(0, "SelectAllEdge.png");
            this.il_icons.Images.SetKeyName(1, "SelectAllInfill.png");
            this.il_icons.Images.SetKeyName(2, "SelectAllNode.png");
            // 
            // lb_parameters
            // 
            this.lb_parameters.AutoSize = true;
            this.lb_parameters.BackColor = System.Drawing.Color.Transparent;
            this.lb_parameters.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_parameters.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lb_parameters.Location = new System.Drawing.Point(3, 4);
            this.lb_parameters.Name = "lb_parameters";
            this.lb_parameters.Size = new System.Drawing.Size(62, 20);
            this.lb_parameters.TabIndex = 29;
            this.lb_parameters.Text = "_Infills";
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.pbtnDelete);
            this.panel1.Controls.Add(this.bt_SelectAllInfill);
            this.panel1.Controls.Add(this.lb_parameters);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(170, 44);
            this.panel1.TabIndex = 31;
            // 
            // pbtnDelete
            // 
            this.pbtnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbtnDelete.Appearance = System.Windows.Forms.Appearance.Button;
            this.pbtnDelete.FlatAppearance.BorderSize = 0;
            this.pbtnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pbtnDelete.Image = global::FwkEditor3D.Properties.Resources.Delete_32;
            this.pbtnDelete.Location = new System.Drawing.Point(98, 9);
            this.pbtnDelete.Name = "pbtnDelete";
            this.pbtnDelete.Size = new System.Drawing.Size(32, 32);
            this.pbtnDelete.TabIndex = 31;
            this.pbtnDelete.TabStop = true;
            this.pbtnDelete.UseVisualStyleBackColor = true;
            this.pbtnDelete.Click += new System.EventHandler(this.pbtnDelete_Click);
            // 
            // bt_SelectAllInfill
            // 
            this.bt_SelectAllInfill.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_SelectAllInfill.FlatAppearance.BorderSize = 0;
            this.bt_SelectAllInfill.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_SelectAllInfill.Image = global::FwkEditor3D.Properties.Resources.Select_All_32_Blue;
            this.bt_SelectAllInfill.Location = new System.Drawing.Point(136, 9);
            this.bt_SelectAllInfill.Name = "bt_SelectAllInfill";
            this.bt_SelectAllInfill.Size = new System.Drawing.Size(32, 32);
            this.bt_SelectAllInfill.TabIndex = 26;
            this.bt_SelectAllInfill.UseVisualStyleBackColor = true;
            this.bt_SelectAllInfill.Click += new System.EventHandler(this.buttonSelectAllType_Click);
            // 
            // il_pictosInfill
            // 
            this.il_pictosInfill.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("il_pictosInfill.ImageStream")));
            this.il_pictosInfill.TransparentColor = System.Drawing.Color.Transparent;
            this.il_pictosInfill.Images.SetKeyName(0, "2leaf_21.png");
            this.il_pictosInfill.Images.SetKeyName(1, "3leaf_121.png");
            this.il_pictosInfill.Images.SetKeyName(2, "3leaf_221.png");
            this.il_pictosInfill.Images.SetKeyName(3, "3leaf_321.png");
            this.il_pictosInfill.Images.SetKeyName(4, "4leaf_2112.png");
            this.il_pictosInfill.Images.SetKeyName(5, "4leaf_4321.png");
            this.il_pictosInfill.Images.SetKeyName(6, "6leaf_321123.png");
            this.il_pictosInfill.Images.SetKeyName(7, "8leaf_43211234.png");
            this.il_pictosInfill.Images.SetKeyName(8, "D_2leaf_21.png");
            this.il_pictosInfill.Images.SetKeyName(9, "D_3leaf_121.png");
            this.il_pictosInfill.Images.SetKeyName(10, "D_3leaf_321.png");
            this.il_pictosInfill.Images.SetKeyName(11, "D_4leaf_2112.png");
            this.il_pictosInfill.Images.SetKeyName(12, "D_4leaf_3211.png");
            this.il_pictosInfill.Images.SetKeyName(13, "DoorDouble_left.png");
            this.il_pictosInfill.Images.SetKeyName(14, "DoorDouble_right.png");
            this.il_pictosInfill.Images.SetKeyName(15, "DoorLeft.png");
            this.il_pictosInfill.Images.SetKeyName(16, "DoorRight.png");
            this.il_pictosInfill.Images.SetKeyName(17, "infill_casement_left.png");
            this.il_pictosInfill.Images.SetKeyName(18, "infill_casement_right.png");
            this.il_pictosInfill.Images.SetKeyName(19, "infill_casement_tilt.png");
            this.il_pictosInfill.Images.SetKeyName(20, "infill_casement_tilt_left.png");
            this.il_pictosInfill.Images.SetKeyName(21, "infill_casement_tilt_right.png");
            this.il_pictosInfill.Images.SetKeyName(22, "infill_double_casement.png");
            this.il_pictosInfill.Images.SetKeyName(23, "infill_double_casement_left.png");
            this.il_pictosInfill.Images.SetKeyName(24, "infill_double_casement_right.png");
            this.il_pictosInfill.Images.SetKeyName(25, "infill_double_casement_tilt_left.png");
            this.il_pictosInfill.Images.SetKeyName(26, "infill_double_casement_tilt_right.png");
            this.il_pictosInfill.Images.SetKeyName(27, "infill_fireexit_left.png");
            this.il_pictosInfill.Images.SetKeyName(28, "infill_fireexit_right.png");
            this.il_pictosInfill.Images.SetKeyName(29, "infill_fix.png");
            // 
            // InfillsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lb_Infills);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.p_parameters);
            this.Name = "InfillsForm";
            this.Size = new System.Drawing.Size(170, 599);
            this.cms_menu.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

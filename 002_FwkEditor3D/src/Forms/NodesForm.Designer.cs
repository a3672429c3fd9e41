namespace FwkEditor3D.Forms
{
    partial class NodesForm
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
            Presentation.Winforms.ListBoxItemFactory<Presentation.Winforms.ListBoxItemDefault> listBoxItemFactory1 = new Presentation.Winforms.ListBoxItemFactory<Presentation.Winforms.ListBoxItemDefault>();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NodesForm));
            this.cms_menu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmi_cut = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_copy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_paste = new System.Windows.Forms.ToolStripMenuItem();
            this.lb_nodes = new Presentation.Winforms.ListBox();
            this.p_parameters = new System.Windows.Forms.Panel();
            this.il_icons = new System.Windows.Forms.ImageList(this.components);
            this.lb_parameters = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pbtnDelete = new System.Windows.Forms.RadioButton();
            this.bt_SelectAllNode = new System.Windows.Forms.Button();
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
            this.cms_menu.Size = new System.Drawing.Size(145, 70);
            this.cms_menu.Opening += new System.ComponentModel.CancelEventHandler(this.cms_menu_Opening);
            // 
            // tsmi_cut
            // 
            this.tsmi_cut.Name = "tsmi_cut";
            this.tsmi_cut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.tsmi_cut.Size = new System.Drawing.Size(144, 22);
            this.tsmi_cut.Text = "Cut";
            this.tsmi_cut.Click += new System.EventHandler(this.tsmi_Cut_Click);
            // 
            // tsmi_copy
            // 
            this.tsmi_copy.Name = "tsmi_copy";
            this.tsmi_copy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.tsmi_copy.Size = new System.Drawing.Size(144, 22);
            this.tsmi_copy.Text = "Copy";
            this.tsmi_copy.Click += new System.EventHandler(this.tsmi_copy_Click);
            // 
            // tsmi_paste
            // 
            this.tsmi_paste.Name = "tsmi_paste";
            this.tsmi_paste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.tsmi_paste.Size = new System.Drawing.Size(144, 22);
            this.tsmi_paste.Text = "Paste";
            this.tsmi_paste.Click += new System.EventHandler(this.tsmi_appendBuffer_Click);
            // 
            // lb_nodes
            // 
            this.lb_nodes.AddButtonVisible = true;
            this.lb_nodes.AutoSize = true;
            this.lb_nodes.BackColor = System.Drawing.SystemColors.Window;
            this.lb_nodes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lb_nodes.CheckBoxVisible = false;
            this.lb_nodes.ContextMenuStrip = this.cms_menu;
            this.lb_nodes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_nodes.Factory = listBoxItemFactory1;
            this.lb_nodes.ItemContextMenuStrip = this.cms_menu;
            this.lb_nodes.Location = new System.Drawing.Point(0, 44);
            this.lb_nodes.Margin = new System.Windows.Forms.Padding(4);
            this.lb_nodes.MousedItem = null;
            this.lb_nodes.MultiSelection = true;
            this.lb_nodes.Name = "lb_nodes";
            this.lb_nodes.Objects = null;
            this.lb_nodes.Size = new System.Drawing.Size(225, 349);
            this.lb_nodes.TabIndex = 24;
            this.lb_nodes.ItemInitialized += new System.EventHandler(this.lb_nodes_ItemInitialized);
            this.lb_nodes.AddItemClick += new System.EventHandler(this.lb_nodes_AddItemClick);
            // 
            // p_parameters
            // 
            this.p_parameters.AutoSize = true;
            this.p_parameters.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.p_parameters.Location = new System.Drawing.Point(0, 393);
            this.p_parameters.MinimumSize = new System.Drawing.Size(0, 206);
            this.p_parameters.Name = "p_parameters";
            this.p_parameters.Size = new System.Drawing.Size(225, 206);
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
            this.lb_parameters.Size = new System.Drawing.Size(70, 20);
            this.lb_parameters.TabIndex = 29;
            this.lb_parameters.Text = "_Nodes";
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.pbtnDelete);
            this.panel1.Controls.Add(this.bt_SelectAllNode);
            this.panel1.Controls.Add(this.lb_parameters);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(225, 44);
            this.panel1.TabIndex = 31;
            // 
            // pbtnDelete
            // 
            this.pbtnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbtnDelete.Appearance = System.Windows.Forms.Appearance.Button;
            this.pbtnDelete.FlatAppearance.BorderSize = 0;
            this.pbtnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pbtnDelete.Image = global::FwkEditor3D.Properties.Resources.Delete_32;
            this.pbtnDelete.Location = new System.Drawing.Point(153, 9);
            this.pbtnDelete.Name = "pbtnDelete";
            this.pbtnDelete.Size = new System.Drawing.Size(32, 32);
            this.pbtnDelete.TabIndex = 31;
            this.pbtnDelete.TabStop = true;
            this.pbtnDelete.UseVisualStyleBackColor = true;
            this.pbtnDelete.Click += new System.EventHandler(this.pbtnDelete_Click);
            // 
            // bt_SelectAllNode
            // 
            this.bt_SelectAllNode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_SelectAllNode.FlatAppearance.BorderSize = 0;
            this.bt_SelectAllNode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_SelectAllNode.Image = global::FwkEditor3D.Properties.Resources.Select_All_32_Blue;
            this.bt_SelectAllNode.Location = new System.Drawing.Point(191, 9);
            this.bt_SelectAllNode.Name = "bt_SelectAllNode";
            this.bt_SelectAllNode.Size = new System.Drawing.Size(32, 32);
            this.bt_SelectAllNode.TabIndex = 28;
            this.bt_SelectAllNode.UseVisualStyleBackColor = true;
            this.bt_SelectAllNode.Click += new System.EventHandler(this.buttonSelectAllType_Click);
            // 
            // NodesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lb_nodes);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.p_parameters);
            this.Name = "NodesForm";
            this.Size = new System.Drawing.Size(225, 599);
            this.cms_menu.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip cms_menu;
        private System.Windows.Forms.ToolStripMenuItem tsmi_copy;
        private System.Windows.Forms.ToolStripMenuItem tsmi_paste;
        private System.Windows.Forms.Panel p_parameters;
        private System.Windows.Forms.ImageList il_icons;
        private Presentation.Winforms.ListBox lb_nodes;
        private System.Windows.Forms.Button bt_SelectAllNode;
        private System.Windows.Forms.Label lb_parameters;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton pbtnDelete;
        private System.Windows.Forms.ToolTip tt_tooltip;
        private System.Windows.Forms.ToolStripMenuItem tsmi_cut;
    }
}

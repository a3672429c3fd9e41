namespace HPermissionManagement.EditPermission
{
	partial class HPermissionView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HPermissionManagement.EditPermission.HPermissionView));
            System.Windows.Forms.TreeNode treeNode18 = new System.Windows.Forms.TreeNode("Node18");
            System.Windows.Forms.TreeNode treeNode19 = new System.Windows.Forms.TreeNode("Node19");
            System.Windows.Forms.TreeNode treeNode20 = new System.Windows.Forms.TreeNode("Node20");
            System.Windows.Forms.TreeNode treeNode21 = new System.Windows.Forms.TreeNode("Node0", new System.Windows.Forms.TreeNode[] {
            treeNode18,
            treeNode19,
            treeNode20});
            System.Windows.Forms.TreeNode treeNode22 = new System.Windows.Forms.TreeNode("Node5");
            System.Windows.Forms.TreeNode treeNode23 = new System.Windows.Forms.TreeNode("Node6");
            System.Windows.Forms.TreeNode treeNode24 = new System.Windows.Forms.TreeNode("Node7");
            System.Windows.Forms.TreeNode treeNode25 = new System.Windows.Forms.TreeNode("Node8");
            System.Windows.Forms.TreeNode treeNode26 = new System.Windows.Forms.TreeNode("Node1", new System.Windows.Forms.TreeNode[] {
            treeNode22,
            treeNode23,
            treeNode24,
            treeNode25});
            System.Windows.Forms.TreeNode treeNode27 = new System.Windows.Forms.TreeNode("Node9");
            System.Windows.Forms.TreeNode treeNode28 = new System.Windows.Forms.TreeNode("Node10");
            System.Windows.Forms.TreeNode treeNode29 = new System.Windows.Forms.TreeNode("Node11");
            System.Windows.Forms.TreeNode treeNode30 = new System.Windows.Forms.TreeNode("Node2", new System.Windows.Forms.TreeNode[] {
            treeNode27,
            treeNode28,
            treeNode29});
            System.Windows.Forms.TreeNode treeNode31 = new System.Windows.Forms.TreeNode("Node12");
            System.Windows.Forms.TreeNode treeNode32 = new System.Windows.Forms.TreeNode("Node13");
            System.Windows.Forms.TreeNode treeNode33 = new System.Windows.Forms.TreeNode("Node14");
            System.Windows.Forms.TreeNode treeNode34 = new System.Windows.Forms.TreeNode("Node3", new System.Windows.Forms.TreeNode[] {
            treeNode31,
            treeNode32,
            treeNode33});
            System.Windows.Forms.TreeNode treeNode35 = new System.Windows.Forms.TreeNode("Node15");
            System.Windows.Forms.TreeNode treeNode36 = new System.Windows.Forms.TreeNode("Node16");
            System.Windows.Forms.TreeNode treeNode37 = new System.Windows.Forms.TreeNode("Node17");
            System.Windows.Forms.TreeNode treeNode38 = new System.Windows.Forms.TreeNode("Node4", new System.Windows.Forms.TreeNode[] {
            treeNode35,
            treeNode36,
            treeNode37});
            System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("Group 1", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup2 = new System.Windows.Forms.ListViewGroup("Group 2", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup3 = new System.Windows.Forms.ListViewGroup("Group 3", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("Data type 1");
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("Data type 2");
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("Data type 3");
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem("Data type 4");
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem("Data type 5");
            System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem("Data type 6");
            System.Windows.Forms.ListViewItem listViewItem7 = new System.Windows.Forms.ListViewItem("Data type 7");
            System.Windows.Forms.ListViewItem listViewItem8 = new System.Windows.Forms.ListViewItem("Form 1");
            System.Windows.Forms.ListViewItem listViewItem9 = new System.Windows.Forms.ListViewItem("Form 2");
            System.Windows.Forms.ListViewItem listViewItem10 = new System.Windows.Forms.ListViewItem("Form 3");
            System.Windows.Forms.TreeNode treeNode39 = new System.Windows.Forms.TreeNode("Node18");
            System.Windows.Forms.TreeNode treeNode40 = new System.Windows.Forms.TreeNode("Node19");
            System.Windows.Forms.TreeNode treeNode41 = new System.Windows.Forms.TreeNode("Node20");
            System.Windows.Forms.TreeNode treeNode42 = new System.Windows.Forms.TreeNode("Node0", new System.Windows.Forms.TreeNode[] {
            treeNode39,
            treeNode40,
            treeNode41});
            System.Windows.Forms.TreeNode treeNode43 = new System.Windows.Forms.TreeNode("Node5");
            System.Windows.Forms.TreeNode treeNode44 = new System.Windows.Forms.TreeNode("Node6");
            System.Windows.Forms.TreeNode treeNode45 = new System.Windows.Forms.TreeNode("Node7");
            System.Windows.Forms.TreeNode treeNode46 = new System.Windows.Forms.TreeNode("Node8");
            System.Windows.Forms.TreeNode treeNode47 = new System.Windows.Forms.TreeNode("Node1", new System.Windows.Forms.TreeNode[] {
            treeNode43,
            treeNode44,
            treeNode45,
            treeNode46});
            System.Windows.Forms.TreeNode treeNode48 = new System.Windows.Forms.TreeNode("Node9");
            System.Windows.Forms.TreeNode treeNode49 = new System.Windows.Forms.TreeNode("Node10");
            System.Windows.Forms.TreeNode treeNode50 = new System.Windows.Forms.TreeNode("Node11");
            System.Windows.Forms.TreeNode treeNode51 = new System.Windows.Forms.TreeNode("Node2", new System.Windows.Forms.TreeNode[] {
            treeNode48,
            treeNode49,
            treeNode50});
            System.Windows.Forms.TreeNode treeNode52 = new System.Windows.Forms.TreeNode("Node12");
            System.Windows.Forms.TreeNode treeNode53 = new System.Windows.Forms.TreeNode("Node13");
            System.Windows.Forms.TreeNode treeNode54 = new System.Windows.Forms.TreeNode("Node14");
            System.Windows.Forms.TreeNode treeNode55 = new System.Windows.Forms.TreeNode("Node3", new System.Windows.Forms.TreeNode[] {
            treeNode52,
            treeNode53,
            treeNode54});
            System.Windows.Forms.TreeNode treeNode56 = new System.Windows.Forms.TreeNode("Node15");
            System.Windows.Forms.TreeNode treeNode57 = new System.Windows.Forms.TreeNode("Node16");
            System.Windows.Forms.TreeNode treeNode58 = new System.Windows.Forms.TreeNode("Node17");
            System.Windows.Forms.TreeNode treeNode59 = new System.Windows.Forms.TreeNode("Node4", new System.Windows.Forms.TreeNode[] {
            treeNode56,
            treeNode57,
            treeNode58});
            System.Windows.Forms.ListViewItem listViewItem11 = new System.Windows.Forms.ListViewItem("Form 1");
            System.Windows.Forms.ListViewItem listViewItem12 = new System.Windows.Forms.ListViewItem("Form 2");
            System.Windows.Forms.ListViewItem listViewItem13 = new System.Windows.Forms.ListViewItem("Form 3");
            this.idPrefix = new System.Windows.Forms.ComboBox();
            this.velranexGroupBoxV21 = new System.Windows.Forms.GroupBox();
            this.btnLanguage = new System.Windows.Forms.Button();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.codeTextBox = new System.Windows.Forms.TextBox();
            this.velranexLabel2 = new System.Windows.Forms.Label();
            this.velranexLabel1 = new System.Windows.Forms.Label();
            this.velranexGroupBoxV22 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelX1 = new System.Windows.Forms.Label();
            this.menuItemPermissionsTreeView = new System.Windows.Forms.TreeView();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.DataTypesBox = new System.Windows.Forms.ComboBox();
            this.AccessDataTypeListView = new System.Windows.Forms.ListView();
            this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.dataTypePermissionsListView = new System.Windows.Forms.TreeView();
            this.lLimitAccessToGroup = new System.Windows.Forms.Label();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.labelX5 = new System.Windows.Forms.Label();
            this.toolbarListView = new System.Windows.Forms.ListView();
            this.columnHeader4 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.labelX3 = new System.Windows.Forms.Label();
            this.contextMenuItemPermissionTreeView = new System.Windows.Forms.TreeView();
            this.variablesGridView = new System.Windows.Forms.DataGridView();
            this.variablesNames = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EditableVariables = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.VisibleVariables = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.summaryView = new System.Windows.Forms.Label();
            this.labelX2 = new System.Windows.Forms.Label();
            this.dialogPermissionsListView = new System.Windows.Forms.ListView();
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.EditDialogPermissionMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.editFieldsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editVariablesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.notesTextBox = new System.Windows.Forms.TextBox();
            this.VariablesTab = new DevComponents.DotNetBar.TabItem(this.components);
            this.DataTypesTab = new DevComponents.DotNetBar.TabItem(this.components);
            this.cell1 = new DevComponents.AdvTree.Cell();
            this.cell2 = new DevComponents.AdvTree.Cell();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabItem1 = new System.Windows.Forms.TabPage();
            this.tabItem2 = new System.Windows.Forms.TabPage();
            this.tabItem3 = new System.Windows.Forms.TabPage();
            this.tabItem4 = new System.Windows.Forms.TabPage();
            this.tabItem5 = new System.Windows.Forms.TabPage();
            this.tabItem6 = new System.Windows.Forms.TabPage();
            this.tabItem7 = new System.Windows.Forms.TabPage();
            this.velranexGroupBoxV21.SuspendLayout();
            this.velranexGroupBoxV22.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.variablesGridView)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.EditDialogPermissionMenu.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabItem1.SuspendLayout();
            this.tabItem2.SuspendLayout();
            this.tabItem3.SuspendLayout();
            this.tabItem4.SuspendLayout();
            this.tabItem5.SuspendLayout();
            this.tabItem6.SuspendLayout();
            this.tabItem7.SuspendLayout();
            this.SuspendLayout();
            // 
            // idPrefix
            // 
            this.idPrefix.FormattingEnabled = true;
            this.idPrefix.Location = new System.Drawing.Point(95, 22);
            this.idPrefix.Name = "idPrefix";
            this.idPrefix.Size = new System.Drawing.Size(60, 21);
            this.idPrefix.TabIndex = 2;
            // 
            // velranexGroupBoxV21
            // 
            this.velranexGroupBoxV21.Controls.Add(this.btnLanguage);
            this.velranexGroupBoxV21.Controls.Add(this.nameTextBox);
            this.velranexGroupBoxV21.Controls.Add(this.codeTextBox);
            this.velranexGroupBoxV21.Controls.Add(this.idPrefix);
            this.velranexGroupBoxV21.Controls.Add(this.velranexLabel2);
            this.velranexGroupBoxV21.Controls.Add(this.velranexLabel1);
            this.velranexGroupBoxV21.Dock = System.Windows.Forms.DockStyle.Top;
            this.velranexGroupBoxV21.Location = new System.Drawing.Point(0, 0);
            this.velranexGroupBoxV21.Name = "velranexGroupBoxV21";
            this.velranexGroupBoxV21.Size = new System.Drawing.Size(754, 91);
            this.velranexGroupBoxV21.TabIndex = 3;
            this.velranexGroupBoxV21.TabStop = false;
            this.velranexGroupBoxV21.Text = "Basic information";
            // 
            // btnLanguage
            // 
            this.btnLanguage.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnLanguage.Image = ((System.Drawing.Image)(resources.GetObject("btnLanguage.Image")));
            this.btnLanguage.Location = new System.Drawing.Point(483, 51);
            this.btnLanguage.Name = "btnLanguage";
            this.btnLanguage.Size = new System.Drawing.Size(20, 20);
            this.btnLanguage.TabIndex = 8;
            this.btnLanguage.Click += new System.EventHandler(this.btnLanguage_Click);
            // 
            // nameTextBox
            // 
            this.nameTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.nameTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.nameTextBox.Location = new System.Drawing.Point(95, 51);
            this.nameTextBox.MinimumSize = new System.Drawing.Size(4, 20);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(382, 20);
            this.nameTextBox.TabIndex = 5;
            this.nameTextBox.WordWrap = false;
            // 
            // codeTextBox
            // 
            this.codeTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.codeTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.codeTextBox.Location = new System.Drawing.Point(160, 22);
            this.codeTextBox.MaxLength = 50;
            this.codeTextBox.MinimumSize = new System.Drawing.Size(4, 20);
            this.codeTextBox.Name = "codeTextBox";
            this.codeTextBox.Size = new System.Drawing.Size(317, 20);
            this.codeTextBox.TabIndex = 4;
            this.codeTextBox.WordWrap = false;
            // 
            // velranexLabel2
            // 
            this.velranexLabel2.AutoSize = true;
            this.velranexLabel2.BackColor = System.Drawing.Color.Transparent;
            this.velranexLabel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.velranexLabel2.Location = new System.Drawing.Point(23, 52);
            this.velranexLabel2.MinimumSize = new System.Drawing.Size(0, 15);
            this.velranexLabel2.Name = "velranexLabel2";
            this.velranexLabel2.Size = new System.Drawing.Size(61, 15);
            this.velranexLabel2.TabIndex = 1;
            this.velranexLabel2.Text = "Role name:";
            // 
            // velranexLabel1
            // 
            this.velranexLabel1.AutoSize = true;
            this.velranexLabel1.BackColor = System.Drawing.Color.Transparent;
            this.velranexLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.velranexLabel1.Location = new System.Drawing.Point(23, 23);
            this.velranexLabel1.MinimumSize = new System.Drawing.Size(0, 15);
            this.velranexLabel1.Name = "velranexLabel1";
            this.velranexLabel1.Size = new System.Drawing.Size(40, 15);
            this.velranexLabel1.TabIndex = 0;
            this.velranexLabel1.Text = "Role id";
            // 
            // velranexGroupBoxV22
            // 
            this.velranexGroupBoxV22.Controls.Add(this.tabControl1);
            this.velranexGroupBoxV22.Dock = System.Windows.Forms.DockStyle.Fill;
            this.velranexGroupBoxV22.Location = new System.Drawing.Point(0, 91);
            this.velranexGroupBoxV22.Name = "velranexGroupBoxV22";
            this.velranexGroupBoxV22.Size = new System.Drawing.Size(754, 515);
            this.velranexGroupBoxV22.TabIndex = 6;
            this.velranexGroupBoxV22.TabStop = false;
            this.velranexGroupBoxV22.Text = "Restricted components";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.labelX1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.menuItemPermissionsTreeView, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 6.296852F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 93.70315F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(734, 464);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // labelX1
            // 
            this.labelX1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelX1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelX1.Location = new System.Drawing.Point(3, 0);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(728, 29);
            this.labelX1.TabIndex = 1;
            this.labelX1.Text = "Uncheck items which schould be disabled";
            // 
            // menuItemPermissionsTreeView
            // 
            this.menuItemPermissionsTreeView.CheckBoxes = true;
            this.menuItemPermissionsTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.menuItemPermissionsTreeView.FullRowSelect = true;
            this.menuItemPermissionsTreeView.HotTracking = true;
            this.menuItemPermissionsTreeView.Location = new System.Drawing.Point(3, 32);
            this.menuItemPermissionsTreeView.Name = "menuItemPermissionsTreeView";
            treeNode18.Name = "Node18";
            treeNode18.Text = "Node18";
            treeNode19.Name = "Node19";
            treeNode19.Text = "Node19";
            treeNode20.Name = "Node20";
            treeNode20.Text = "Node20";
            treeNode21.Name = "Node0";
            treeNode21.Text = "Node0";
            treeNode22.Name = "Node5";
            treeNode22.Text = "Node5";
            treeNode23.Name = "Node6";
            treeNode23.Text = "Node6";
            treeNode24.Name = "Node7";
            treeNode24.Text = "Node7";
            treeNode25.Name = "Node8";
            treeNode25.Text = "Node8";
            treeNode26.Name = "Node1";
            treeNode26.Text = "Node1";
            treeNode27.Name = "Node9";
            treeNode27.Text = "Node9";
            treeNode28.Name = "Node10";
            treeNode28.Text = "Node10";
            treeNode29.Name = "Node11";
            treeNode29.Text = "Node11";
            treeNode30.Name = "Node2";
            treeNode30.Text = "Node2";
            treeNode31.Name = "Node12";
            treeNode31.Text = "Node12";
            treeNode32.Name = "Node13";
            treeNode32.Text = "Node13";
            treeNode33.Name = "Node14";
            treeNode33.Text = "Node14";
            treeNode34.Name = "Node3";
            treeNode34.Text = "Node3";
            treeNode35.Name = "Node15";
            treeNode35.Text = "Node15";
            treeNode36.Name = "Node16";
            treeNode36.Text = "Node16";
            treeNode37.Name = "Node17";
            treeNode37.Text = "Node17";
            treeNode38.Name = "Node4";
            treeNode38.Text = "Node4";
            this.menuItemPermissionsTreeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode21,
            treeNode26,
            treeNode30,
            treeNode34,
            treeNode38});
            this.menuItemPermissionsTreeView.Size = new System.Drawing.Size(728, 429);
            this.menuItemPermissionsTreeView.TabIndex = 0;
            this.menuItemPermissionsTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.menuItemPermissionsTreeView_AfterCheck);
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 1;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.Controls.Add(this.DataTypesBox, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.AccessDataTypeListView, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.tableLayoutPanel6, 0, 2);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel5.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 3;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel5.Size = new System.Drawing.Size(734, 464);
            this.tableLayoutPanel5.TabIndex = 3;
            // 
            // DataTypesBox
            // 
            this.DataTypesBox.FormattingEnabled = true;
            this.DataTypesBox.Location = new System.Drawing.Point(15, 15);
            this.DataTypesBox.Margin = new System.Windows.Forms.Padding(15);
            this.DataTypesBox.Name = "DataTypesBox";
            this.DataTypesBox.Size = new System.Drawing.Size(234, 21);
            this.DataTypesBox.TabIndex = 1;
            this.DataTypesBox.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChange);
            // 
            // AccessDataTypeListView
            // 
            this.AccessDataTypeListView.CheckBoxes = true;
            this.AccessDataTypeListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3});
            this.AccessDataTypeListView.Dock = System.Windows.Forms.DockStyle.Fill;
            listViewGroup1.Header = "Group 1";
            listViewGroup1.Name = "listViewGroup1";
            listViewGroup2.Header = "Group 2";
            listViewGroup2.Name = "listViewGroup2";
            listViewGroup3.Header = "Group 3";
            listViewGroup3.Name = "listViewGroup3";
            this.AccessDataTypeListView.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup1,
            listViewGroup2,
            listViewGroup3});
            listViewItem1.Group = listViewGroup1;
            listViewItem1.StateImageIndex = 0;
            listViewItem2.Group = listViewGroup1;
            listViewItem2.StateImageIndex = 0;
            listViewItem3.Group = listViewGroup1;
            listViewItem3.StateImageIndex = 0;
            listViewItem4.Group = listViewGroup2;
            listViewItem4.StateImageIndex = 0;
            listViewItem5.Group = listViewGroup2;
            listViewItem5.StateImageIndex = 0;
            listViewItem6.Group = listViewGroup3;
            listViewItem6.StateImageIndex = 0;
            listViewItem7.Group = listViewGroup3;
            listViewItem7.StateImageIndex = 0;
            this.AccessDataTypeListView.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3,
            listViewItem4,
            listViewItem5,
            listViewItem6,
            listViewItem7});
            this.AccessDataTypeListView.Location = new System.Drawing.Point(3, 54);
            this.AccessDataTypeListView.Name = "AccessDataTypeListView";
            this.AccessDataTypeListView.Size = new System.Drawing.Size(728, 114);
            this.AccessDataTypeListView.TabIndex = 2;
            this.AccessDataTypeListView.UseCompatibleStateImageBehavior = false;
            this.AccessDataTypeListView.View = System.Windows.Forms.View.Details;
            this.AccessDataTypeListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.AccessDataTypeListView_ItemChecked);
            this.AccessDataTypeListView.Enter += new System.EventHandler(this.AccessDataTypeListView_Enter);
            this.AccessDataTypeListView.Leave += new System.EventHandler(this.AccessDataTypeListView_Leave);
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Grant access to all objects";
            this.columnHeader3.Width = 400;
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.ColumnCount = 1;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel6.Controls.Add(this.dataTypePermissionsListView, 0, 1);
            this.tableLayoutPanel6.Controls.Add(this.lLimitAccessToGroup, 0, 0);
            this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel6.Location = new System.Drawing.Point(3, 174);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 2;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel6.Size = new System.Drawing.Size(728, 293);
            this.tableLayoutPanel6.TabIndex = 3;
            // 
            // dataTypePermissionsListView
            // 
            this.dataTypePermissionsListView.CheckBoxes = true;
            this.dataTypePermissionsListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataTypePermissionsListView.Location = new System.Drawing.Point(3, 23);
            this.dataTypePermissionsListView.Name = "dataTypePermissionsListView";
            this.dataTypePermissionsListView.Size = new System.Drawing.Size(722, 267);
            this.dataTypePermissionsListView.TabIndex = 0;
            this.dataTypePermissionsListView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.dataTypePermissionsListView_AfterCheck);
            // 
            // lLimitAccessToGroup
            // 
            this.lLimitAccessToGroup.AutoSize = true;
            this.lLimitAccessToGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lLimitAccessToGroup.Location = new System.Drawing.Point(3, 0);
            this.lLimitAccessToGroup.Name = "lLimitAccessToGroup";
            this.lLimitAccessToGroup.Padding = new System.Windows.Forms.Padding(2);
            this.lLimitAccessToGroup.Size = new System.Drawing.Size(722, 20);
            this.lLimitAccessToGroup.TabIndex = 1;
            this.lLimitAccessToGroup.Text = "Limit access to groups";
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 1;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel4.Controls.Add(this.labelX5, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.toolbarListView, 0, 1);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 2;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5.989668F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 94.01033F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(734, 464);
            this.tableLayoutPanel4.TabIndex = 3;
            // 
            // labelX5
            // 
            this.labelX5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelX5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelX5.Location = new System.Drawing.Point(3, 0);
            this.labelX5.Name = "labelX5";
            this.labelX5.Size = new System.Drawing.Size(728, 27);
            this.labelX5.TabIndex = 4;
            this.labelX5.Text = "Uncheck items which schould be disabled";
            // 
            // toolbarListView
            // 
            this.toolbarListView.CheckBoxes = true;
            this.toolbarListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4});
            this.toolbarListView.Dock = System.Windows.Forms.DockStyle.Fill;
            listViewItem8.StateImageIndex = 0;
            listViewItem9.StateImageIndex = 0;
            listViewItem10.StateImageIndex = 0;
            this.toolbarListView.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem8,
            listViewItem9,
            listViewItem10});
            this.toolbarListView.Location = new System.Drawing.Point(3, 30);
            this.toolbarListView.Name = "toolbarListView";
            this.toolbarListView.Size = new System.Drawing.Size(728, 431);
            this.toolbarListView.TabIndex = 2;
            this.toolbarListView.UseCompatibleStateImageBehavior = false;
            this.toolbarListView.View = System.Windows.Forms.View.Details;
            this.toolbarListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.toolbarItemCheck);
            this.toolbarListView.VisibleChanged += new System.EventHandler(this.toolbarListView_VisibleChanged);
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Toolbar button";
            this.columnHeader4.Width = 706;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 59.39284F));
            this.tableLayoutPanel3.Controls.Add(this.labelX3, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.contextMenuItemPermissionTreeView, 0, 1);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 6.031776F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 93.96822F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(734, 464);
            this.tableLayoutPanel3.TabIndex = 2;
            // 
            // labelX3
            // 
            this.labelX3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelX3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelX3.Location = new System.Drawing.Point(3, 0);
            this.labelX3.Name = "labelX3";
            this.labelX3.Size = new System.Drawing.Size(728, 27);
            this.labelX3.TabIndex = 3;
            this.labelX3.Text = "Uncheck items which schould be disabled";
            // 
            // contextMenuItemPermissionTreeView
            // 
            this.contextMenuItemPermissionTreeView.CheckBoxes = true;
            this.contextMenuItemPermissionTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contextMenuItemPermissionTreeView.Location = new System.Drawing.Point(3, 30);
            this.contextMenuItemPermissionTreeView.Name = "contextMenuItemPermissionTreeView";
            treeNode39.Name = "Node18";
            treeNode39.Text = "Node18";
            treeNode40.Name = "Node19";
            treeNode40.Text = "Node19";
            treeNode41.Name = "Node20";
            treeNode41.Text = "Node20";
            treeNode42.Name = "Node0";
            treeNode42.Text = "Node0";
            treeNode43.Name = "Node5";
            treeNode43.Text = "Node5";
            treeNode44.Name = "Node6";
            treeNode44.Text = "Node6";
            treeNode45.Name = "Node7";
            treeNode45.Text = "Node7";
            treeNode46.Name = "Node8";
            treeNode46.Text = "Node8";
            treeNode47.Name = "Node1";
            treeNode47.Text = "Node1";
            treeNode48.Name = "Node9";
            treeNode48.Text = "Node9";
            treeNode49.Name = "Node10";
            treeNode49.Text = "Node10";
            treeNode50.Name = "Node11";
            treeNode50.Text = "Node11";
            treeNode51.Name = "Node2";
            treeNode51.Text = "Node2";
            treeNode52.Name = "Node12";
            treeNode52.Text = "Node12";
            treeNode53.Name = "Node13";
            treeNode53.Text = "Node13";
            treeNode54.Name = "Node14";
            treeNode54.Text = "Node14";
            treeNode55.Name = "Node3";
            treeNode55.Text = "Node3";
            treeNode56.Name = "Node15";
            treeNode56.Text = "Node15";
            treeNode57.Name = "Node16";
            treeNode57.Text = "Node16";
            treeNode58.Name = "Node17";
            treeNode58.Text = "Node17";
            treeNode59.Name = "Node4";
            treeNode59.Text = "Node4";
            this.contextMenuItemPermissionTreeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode42,
            treeNode47,
            treeNode51,
            treeNode55,
            treeNode59});
            this.contextMenuItemPermissionTreeView.Size = new System.Drawing.Size(728, 431);
            this.contextMenuItemPermissionTreeView.TabIndex = 1;
            this.contextMenuItemPermissionTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.contextMenuItemPermissionTreeView_AfterCheck);
            // 
            // variablesGridView
            // 
            this.variablesGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.variablesGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.variablesNames,
            this.EditableVariables,
            this.VisibleVariables});
            this.variablesGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.variablesGridView.Location = new System.Drawing.Point(3, 3);
            this.variablesGridView.Name = "variablesGridView";
            this.variablesGridView.Size = new System.Drawing.Size(734, 464);
            this.variablesGridView.TabIndex = 2;
            this.variablesGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnSystemVariableCellContentClick);
            this.variablesGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnSystemVariableChanged);
            this.variablesGridView.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.OnAddVariable);
            this.variablesGridView.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.OnDeleteVariable);
            // 
            // variablesNames
            // 
            this.variablesNames.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.variablesNames.HeaderText = "Variables";
            this.variablesNames.Name = "variablesNames";
            this.variablesNames.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // EditableVariables
            // 
            this.EditableVariables.HeaderText = "Allow edit";
            this.EditableVariables.Name = "EditableVariables";
            // 
            // VisibleVariables
            // 
            this.VisibleVariables.HeaderText = "Allow view";
            this.VisibleVariables.Name = "VisibleVariables";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 59.36676F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40.63324F));
            this.tableLayoutPanel2.Controls.Add(this.summaryView, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.labelX2, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.dialogPermissionsListView, 0, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 6.031776F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 93.96822F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(734, 464);
            this.tableLayoutPanel2.TabIndex = 2;
            // 
            // summaryView
            // 
            this.summaryView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.summaryView.Location = new System.Drawing.Point(438, 27);
            this.summaryView.Name = "summaryView";
            this.summaryView.Size = new System.Drawing.Size(293, 437);
            this.summaryView.TabIndex = 5;
            this.summaryView.Text = "<h5>If entry text is bold</h5><br/>\r\nthen some restrictions are applied to this dialog.<br/><br/>\r\n";
            // 
            // labelX2
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.labelX2, 2);
            this.labelX2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelX2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelX2.Location = new System.Drawing.Point(3, 0);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(728, 27);
            this.labelX2.TabIndex = 2;
            this.labelX2.Text = "Use right mouse button to edit access to controls on this dialog or variables ";
            // 
            // dialogPermissionsListView
            // 
            this.dialogPermissionsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
            this.dialogPermissionsListView.ContextMenuStrip = this.EditDialogPermissionMenu;
            this.dialogPermissionsListView.Dock = System.Windows.Forms.DockStyle.Fill;
            listViewItem11.StateImageIndex = 0;
            listViewItem12.StateImageIndex = 0;
            listViewItem13.StateImageIndex = 0;
            this.dialogPermissionsListView.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem11,
            listViewItem12,
            listViewItem13});
            this.dialogPermissionsListView.Location = new System.Drawing.Point(3, 30);
            this.dialogPermissionsListView.Name = "dialogPermissionsListView";
            this.dialogPermissionsListView.Size = new System.Drawing.Size(429, 431);
            this.dialogPermissionsListView.TabIndex = 1;
            this.dialogPermissionsListView.UseCompatibleStateImageBehavior = false;
            this.dialogPermissionsListView.View = System.Windows.Forms.View.Details;
            this.dialogPermissionsListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.dialogPermissionsListView_ItemChecked);
            this.dialogPermissionsListView.SelectedIndexChanged += new System.EventHandler(this.dialogPermissionsListView_SelectedIndexChanged);
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Dialog name";
            this.columnHeader2.Width = 400;
            // 
            // EditDialogPermissionMenu
            // 
            this.EditDialogPermissionMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editFieldsToolStripMenuItem,
            this.editVariablesToolStripMenuItem});
            this.EditDialogPermissionMenu.Name = "EditDialogPermissionMenu";
            this.EditDialogPermissionMenu.Size = new System.Drawing.Size(144, 48);
            this.EditDialogPermissionMenu.Opening += new System.ComponentModel.CancelEventHandler(this.EditDialogPermissionMenu_Opening);
            // 
            // editFieldsToolStripMenuItem
            // 
            this.editFieldsToolStripMenuItem.Name = "editFieldsToolStripMenuItem";
            this.editFieldsToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.editFieldsToolStripMenuItem.Text = "Edit fields";
            this.editFieldsToolStripMenuItem.Click += new System.EventHandler(this.editFieldsToolStripMenuItem_Click);
            // 
            // editVariablesToolStripMenuItem
            // 
            this.editVariablesToolStripMenuItem.Name = "editVariablesToolStripMenuItem";
            this.editVariablesToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.editVariablesToolStripMenuItem.Text = "Edit variables";
            this.editVariablesToolStripMenuItem.Click += new System.EventHandler(this.editVariablesToolStripMenuItem_Click);
            // 
            // notesTextBox
            // 
            this.notesTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.notesTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.notesTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.notesTextBox.Location = new System.Drawing.Point(3, 3);
            this.notesTextBox.MinimumSize = new System.Drawing.Size(4, 20);
            this.notesTextBox.Multiline = true;
            this.notesTextBox.Name = "notesTextBox";
            this.notesTextBox.Size = new System.Drawing.Size(734, 464);
            this.notesTextBox.TabIndex = 0;
            this.notesTextBox.WordWrap = false;
            // 
            // VariablesTab
            // 
            this.VariablesTab.Name = "VariablesTab";
            this.VariablesTab.Text = "Variables";
            // 
            // DataTypesTab
            // 
            this.DataTypesTab.Name = "DataTypesTab";
            this.DataTypesTab.Text = "Data types";
            // 
            // cell1
            // 
            this.cell1.Name = "cell1";
            this.cell1.StyleMouseOver = null;
            // 
            // cell2
            // 
            this.cell2.Name = "cell2";
            this.cell2.StyleMouseOver = null;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabItem1);
            this.tabControl1.Controls.Add(this.tabItem2);
            this.tabControl1.Controls.Add(this.tabItem3);
            this.tabControl1.Controls.Add(this.tabItem4);
            this.tabControl1.Controls.Add(this.tabItem5);
            this.tabControl1.Controls.Add(this.tabItem6);
            this.tabControl1.Controls.Add(this.tabItem7);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(3, 16);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(748, 496);
            this.tabControl1.TabIndex = 7;
            // 
            // tabItem1
            // 
            this.tabItem1.Controls.Add(this.tableLayoutPanel1);
            this.tabItem1.Location = new System.Drawing.Point(4, 22);
            this.tabItem1.Name = "tabItem1";
            this.tabItem1.Padding = new System.Windows.Forms.Padding(3);
            this.tabItem1.Size = new System.Drawing.Size(740, 470);
            this.tabItem1.TabIndex = 0;
            this.tabItem1.Text = "Menu Items";
            this.tabItem1.UseVisualStyleBackColor = true;
            // 
            // tabItem2
            // 
            this.tabItem2.Controls.Add(this.tableLayoutPanel5);
            this.tabItem2.Location = new System.Drawing.Point(4, 22);
            this.tabItem2.Name = "tabItem2";
            this.tabItem2.Padding = new System.Windows.Forms.Padding(3);
            this.tabItem2.Size = new System.Drawing.Size(740, 470);
            this.tabItem2.TabIndex = 1;
            this.tabItem2.Text = "Data types and data groups";
            this.tabItem2.UseVisualStyleBackColor = true;
            // 
            // tabItem3
            // 
            this.tabItem3.Controls.Add(this.tableLayoutPanel2);
            this.tabItem3.Location = new System.Drawing.Point(4, 22);
            this.tabItem3.Name = "tabItem3";
            this.tabItem3.Padding = new System.Windows.Forms.Padding(3);
            this.tabItem3.Size = new System.Drawing.Size(740, 470);
            this.tabItem3.TabIndex = 2;
            this.tabItem3.Text = "Dialo/Fields accesibility";
            this.tabItem3.UseVisualStyleBackColor = true;
            // 
            // tabItem4
            // 
            this.tabItem4.Controls.Add(this.variablesGridView);
            this.tabItem4.Location = new System.Drawing.Point(4, 22);
            this.tabItem4.Name = "tabItem4";
            this.tabItem4.Padding = new System.Windows.Forms.Padding(3);
            this.tabItem4.Size = new System.Drawing.Size(740, 470);
            this.tabItem4.TabIndex = 3;
            this.tabItem4.Text = "System variables";
            this.tabItem4.UseVisualStyleBackColor = true;
            // 
            // tabItem5
            // 
            this.tabItem5.Controls.Add(this.tableLayoutPanel3);
            this.tabItem5.Location = new System.Drawing.Point(4, 22);
            this.tabItem5.Name = "tabItem5";
            this.tabItem5.Padding = new System.Windows.Forms.Padding(3);
            this.tabItem5.Size = new System.Drawing.Size(740, 470);
            this.tabItem5.TabIndex = 4;
            this.tabItem5.Text = "Context menu";
            this.tabItem5.UseVisualStyleBackColor = true;
            // 
            // tabItem6
            // 
            this.tabItem6.Controls.Add(this.tableLayoutPanel4);
            this.tabItem6.Location = new System.Drawing.Point(4, 22);
            this.tabItem6.Name = "tabItem6";
            this.tabItem6.Padding = new System.Windows.Forms.Padding(3);
            this.tabItem6.Size = new System.Drawing.Size(740, 470);
            this.tabItem6.TabIndex = 5;
            this.tabItem6.Text = "Toolbar";
            this.tabItem6.UseVisualStyleBackColor = true;
            // 
            // tabItem7
            // 
            this.tabItem7.Controls.Add(this.notesTextBox);
            this.tabItem7.Location = new System.Drawing.Point(4, 22);
            this.tabItem7.Name = "tabItem7";
            this.tabItem7.Padding = new System.Windows.Forms.Padding(3);
            this.tabItem7.Size = new System.Drawing.Size(740, 470);
            this.tabItem7.TabIndex = 6;
            this.tabItem7.Text = "Notes";
            this.tabItem7.UseVisualStyleBackColor = true;
            // 
            // HPermissionView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.velranexGroupBoxV22);
            this.Controls.Add(this.velranexGroupBoxV21);
            this.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Name = "HPermissionView";
            this.Size = new System.Drawing.Size(754, 606);
            this.velranexGroupBoxV21.ResumeLayout(false);
            this.velranexGroupBoxV21.PerformLayout();
            this.velranexGroupBoxV22.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.variablesGridView)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.EditDialogPermissionMenu.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabItem1.ResumeLayout(false);
            this.tabItem2.ResumeLayout(false);
            this.tabItem3.ResumeLayout(false);
            this.tabItem4.ResumeLayout(false);
            this.tabItem5.ResumeLayout(false);
            this.tabItem6.ResumeLayout(false);
            this.tabItem7.ResumeLayout(false);
            this.tabItem7.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		private System.Windows.Forms.GroupBox velranexGroupBoxV21;
		private System.Windows.Forms.TextBox nameTextBox;
		private System.Windows.Forms.TextBox codeTextBox;
		private System.Windows.Forms.Label velranexLabel2;
		private System.Windows.Forms.Label velranexLabel1;
		private System.Windows.Forms.GroupBox velranexGroupBoxV22;
		private System.Windows.Forms.TreeView menuItemPermissionsTreeView;
		private System.Windows.Forms.TextBox notesTextBox;
		private System.Windows.Forms.ListView dialogPermissionsListView;
		private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ContextMenuStrip EditDialogPermissionMenu;
		private System.Windows.Forms.ToolStripMenuItem editFieldsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem editVariablesToolStripMenuItem;
		private System.Windows.Forms.ComboBox idPrefix;
		private DevComponents.DotNetBar.TabItem DataTypesTab;
		private DevComponents.DotNetBar.TabItem VariablesTab;
		private System.Windows.Forms.DataGridView variablesGridView;
		private System.Windows.Forms.TreeView contextMenuItemPermissionTreeView;
		private System.Windows.Forms.ListView toolbarListView;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.Label labelX1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.Label labelX2;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
		private System.Windows.Forms.Label labelX3;
		private System.Windows.Forms.Label summaryView;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
		private System.Windows.Forms.Label labelX5;
		private System.Windows.Forms.Button btnLanguage;
		private System.Windows.Forms.DataGridViewTextBoxColumn variablesNames;
		private System.Windows.Forms.DataGridViewCheckBoxColumn EditableVariables;
		private System.Windows.Forms.DataGridViewCheckBoxColumn VisibleVariables;
		private DevComponents.AdvTree.Cell cell1;
		private DevComponents.AdvTree.Cell cell2;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
		private System.Windows.Forms.ComboBox DataTypesBox;
		private System.Windows.Forms.ListView AccessDataTypeListView;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
		private System.Windows.Forms.TreeView dataTypePermissionsListView;
		private System.Windows.Forms.Label lLimitAccessToGroup;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabItem1;
        private System.Windows.Forms.TabPage tabItem2;
        private System.Windows.Forms.TabPage tabItem3;
        private System.Windows.Forms.TabPage tabItem4;
        private System.Windows.Forms.TabPage tabItem5;
        private System.Windows.Forms.TabPage tabItem6;
        private System.Windows.Forms.TabPage tabItem7;
    }
}

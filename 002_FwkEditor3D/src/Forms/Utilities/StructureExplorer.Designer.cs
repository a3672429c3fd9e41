namespace FwkEditor3D.Forms.Utilities
{
    partial class StructureExplorer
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxWF = new System.Windows.Forms.GroupBox();
            this.treeGroups = new System.Windows.Forms.TreeView();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.groupBoxChains = new System.Windows.Forms.GroupBox();
            this.treeBlockChains = new System.Windows.Forms.TreeView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonLinkElements = new System.Windows.Forms.Button();
            this.buttonParentFace = new System.Windows.Forms.Button();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.groupBoxWF.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBoxChains.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxWF
            // 
            this.groupBoxWF.Controls.Add(this.treeGroups);
            this.groupBoxWF.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxWF.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxWF.Location = new System.Drawing.Point(3, 3);
            this.groupBoxWF.Name = "groupBoxWF";
            this.tableLayoutPanel1.SetRowSpan(this.groupBoxWF, 2);
            this.groupBoxWF.Size = new System.Drawing.Size(475, 1507);
            this.groupBoxWF.TabIndex = 10;
            this.groupBoxWF.TabStop = false;
            this.groupBoxWF.Text = "Groups and Elements";
            // 
            // treeGroups
            // 
            this.treeGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeGroups.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.treeGroups.Location = new System.Drawing.Point(3, 26);
            this.treeGroups.Name = "treeGroups";
            this.treeGroups.Size = new System.Drawing.Size(469, 1478);
            this.treeGroups.TabIndex = 3;
            this.treeGroups.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeGroups_AfterSelect);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tableLayoutPanel1.Controls.Add(this.groupBoxWF, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1204, 1513);
            this.tableLayoutPanel1.TabIndex = 12;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.propertyGrid);
            this.panel1.Controls.Add(this.groupBoxChains);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(484, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(717, 1447);
            this.panel1.TabIndex = 13;
            // 
            // propertyGrid
            // 
            this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid.Location = new System.Drawing.Point(0, 0);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.Size = new System.Drawing.Size(717, 1035);
            this.propertyGrid.TabIndex = 16;
            // 
            // groupBoxChains
            // 
            this.groupBoxChains.Controls.Add(this.treeBlockChains);
            this.groupBoxChains.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBoxChains.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxChains.Location = new System.Drawing.Point(0, 1035);
            this.groupBoxChains.Name = "groupBoxChains";
            this.groupBoxChains.Size = new System.Drawing.Size(717, 412);
            this.groupBoxChains.TabIndex = 15;
            this.groupBoxChains.TabStop = false;
            this.groupBoxChains.Text = "BuildingChains";
            // 
            // treeBlockChains
            // 
            this.treeBlockChains.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeBlockChains.Location = new System.Drawing.Point(3, 26);
            this.treeBlockChains.Name = "treeBlockChains";
            this.treeBlockChains.Size = new System.Drawing.Size(711, 383);
            this.treeBlockChains.TabIndex = 3;
            this.treeBlockChains.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeBlockChains_AfterSelect);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonLinkElements);
            this.panel2.Controls.Add(this.buttonParentFace);
            this.panel2.Controls.Add(this.buttonRefresh);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(484, 1456);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(5);
            this.panel2.Size = new System.Drawing.Size(717, 54);
            this.panel2.TabIndex = 14;
            // 
            // buttonLinkElements
            // 
            this.buttonLinkElements.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonLinkElements.Location = new System.Drawing.Point(212, 5);
            this.buttonLinkElements.Margin = new System.Windows.Forms.Padding(10);
            this.buttonLinkElements.Name = "buttonLinkElements";
            this.buttonLinkElements.Size = new System.Drawing.Size(207, 44);
            this.buttonLinkElements.TabIndex = 17;
            this.buttonLinkElements.Text = "Show Linked elements";
            this.buttonLinkElements.UseVisualStyleBackColor = true;
            this.buttonLinkElements.Visible = false;
            this.buttonLinkElements.Click += new System.EventHandler(this.buttonLinkElements_Click);
            // 
            // buttonParentFace
            // 
            this.buttonParentFace.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonParentFace.Location = new System.Drawing.Point(5, 5);
            this.buttonParentFace.Margin = new System.Windows.Forms.Padding(10);
            this.buttonParentFace.Name = "buttonParentFace";
            this.buttonParentFace.Size = new System.Drawing.Size(207, 44);
            this.buttonParentFace.TabIndex = 16;
            this.buttonParentFace.Text = "Go to ParentFace";
            this.buttonParentFace.UseVisualStyleBackColor = true;
            this.buttonParentFace.Visible = false;
            this.buttonParentFace.Click += new System.EventHandler(this.buttonParentFace_Click);
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonRefresh.Location = new System.Drawing.Point(505, 5);
            this.buttonRefresh.Margin = new System.Windows.Forms.Padding(10);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(207, 44);
            this.buttonRefresh.TabIndex = 15;
            this.buttonRefresh.Text = "Refresh";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // StructureExplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1204, 1513);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "StructureExplorer";
            this.Text = "StructureExplorer";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.StructureExplorer_FormClosed);
            this.groupBoxWF.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.groupBoxChains.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.GroupBox groupBoxWF;
        private System.Windows.Forms.TreeView treeGroups;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PropertyGrid propertyGrid;
        private System.Windows.Forms.GroupBox groupBoxChains;
        private System.Windows.Forms.TreeView treeBlockChains;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button buttonParentFace;
        private System.Windows.Forms.Button buttonRefresh;
        private System.Windows.Forms.Button buttonLinkElements;
    }
}

namespace RenviRen.Common
{
    partial class ContentContainer
    {
        private System.ComponentModel.IContainer components;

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
            this.pnlLibrary = new System.Windows.Forms.Panel();
            this.cbLibraryManager = new System.Windows.Forms.CheckBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.pnlContainer = new System.Windows.Forms.Panel();
            this.pnlLibrary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlLibrary
            // 
            this.pnlLibrary.BackColor = System.Drawing.Color.White;
            this.pnlLibrary.Controls.Add(this.cbLibraryManager);
            this.pnlLibrary.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlLibrary.Location = new System.Drawing.Point(587, 0);
            this.pnlLibrary.Name = "pnlLibrary";
            this.pnlLibrary.Size = new System.Drawing.Size(24, 543);
            this.pnlLibrary.TabIndex = 3;
            // 
            // cbLibraryManager
            // 
            this.cbLibraryManager.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbLibraryManager.Checked = true;
            this.cbLibraryManager.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbLibraryManager.Image = global::RenviRen.Common.Properties.Resources.library_button_enabled;
            this.cbLibraryManager.Location = new System.Drawing.Point(1, 50);
            this.cbLibraryManager.Name = "cbLibraryManager";
            this.cbLibraryManager.Size = new System.Drawing.Size(25, 100);
            this.cbLibraryManager.TabIndex = 0;
            this.cbLibraryManager.UseVisualStyleBackColor = true;
            this.cbLibraryManager.CheckedChanged += new System.EventHandler(this.cbLibraryManager_CheckedChanged);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.pnlContainer);
            this.splitContainer1.Size = new System.Drawing.Size(587, 543);
            this.splitContainer1.SplitterDistance = 426;
            this.splitContainer1.TabIndex = 4;
            // 
            // pnlContainer
            // 
            this.pnlContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContainer.Location = new System.Drawing.Point(0, 0);
            this.pnlContainer.Name = "pnlContainer";
            this.pnlContainer.Size = new System.Drawing.Size(426, 543);
            this.pnlContainer.TabIndex = 1;
            // 
            // ContentContainer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.pnlLibrary);
            this.Name = "ContentContainer";
            this.Size = new System.Drawing.Size(611, 543);
            this.pnlLibrary.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        internal System.Windows.Forms.Panel pnlLibrary;
        internal System.Windows.Forms.SplitContainer splitContainer1;
        internal System.Windows.Forms.CheckBox cbLibraryManager;
        private System.Windows.Forms.Panel pnlContainer;
    }
}

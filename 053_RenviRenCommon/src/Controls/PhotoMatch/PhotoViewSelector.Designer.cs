namespace RenviRen.Common.Controls.PhotoMatch {
    partial class PhotoViewSelector {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.btnNewView = new DevComponents.DotNetBar.ButtonX();
            this.btnStoreView = new DevComponents.DotNetBar.ButtonX();
            this.btnDeleteView = new DevComponents.DotNetBar.ButtonX();
            this.cbStoredViews = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.lblViews = new DevComponents.DotNetBar.LabelX();
            this.tbViewName = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblViewName = new DevComponents.DotNetBar.LabelX();
            this.SuspendLayout();
            // 
            // btnNewView
            // 
            this.btnNewView.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnNewView.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnNewView.Location = new System.Drawing.Point(7, 29);
            this.btnNewView.Name = "btnNewView";
            this.btnNewView.Size = new System.Drawing.Size(69, 18);
            this.btnNewView.TabIndex = 80;
            this.btnNewView.Text = "New";
            this.btnNewView.Click += new System.EventHandler(this.btnNewView_Click);
            // 
            // btnStoreView
            // 
            this.btnStoreView.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnStoreView.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnStoreView.Location = new System.Drawing.Point(164, 29);
            this.btnStoreView.Name = "btnStoreView";
            this.btnStoreView.Size = new System.Drawing.Size(69, 18);
            this.btnStoreView.TabIndex = 78;
            this.btnStoreView.Text = "Store";
            this.btnStoreView.Click += new System.EventHandler(this.btnStoreView_Click);
            // 
            // btnDeleteView
            // 
            this.btnDeleteView.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnDeleteView.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnDeleteView.Location = new System.Drawing.Point(85, 29);
            this.btnDeleteView.Name = "btnDeleteView";
            this.btnDeleteView.Size = new System.Drawing.Size(69, 18);
            this.btnDeleteView.TabIndex = 79;
            this.btnDeleteView.Text = "Delete";
            this.btnDeleteView.Click += new System.EventHandler(this.btnDeleteView_Click);
            // 
            // cbStoredViews
            // 
            this.cbStoredViews.DisplayMember = "Text";
            this.cbStoredViews.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbStoredViews.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbStoredViews.FormattingEnabled = true;
            this.cbStoredViews.ItemHeight = 14;
            this.cbStoredViews.Location = new System.Drawing.Point(56, 3);
            this.cbStoredViews.Name = "cbStoredViews";
            this.cbStoredViews.Size = new System.Drawing.Size(177, 20);
            this.cbStoredViews.TabIndex = 77;
            this.cbStoredViews.SelectedIndexChanged += new System.EventHandler(this.cbStoredViews_SelectedIndexChanged);
            // 
            // lblViews
            // 
            this.lblViews.Location = new System.Drawing.Point(7, 3);
            this.lblViews.Name = "lblViews";
            this.lblViews.Size = new System.Drawing.Size(43, 23);
            this.lblViews.TabIndex = 81;
            this.lblViews.Text = "Views:";
            // 
            // tbViewName
            // 
            this.tbViewName.Border.Class = "TextBoxBorder";
            this.tbViewName.Location = new System.Drawing.Point(56, 53);
            this.tbViewName.Name = "tbViewName";
            this.tbViewName.Size = new System.Drawing.Size(177, 20);
            this.tbViewName.TabIndex = 83;
            // 
            // lblViewName
            // 
            this.lblViewName.Location = new System.Drawing.Point(7, 50);
            this.lblViewName.Name = "lblViewName";
            this.lblViewName.Size = new System.Drawing.Size(43, 23);
            this.lblViewName.TabIndex = 84;
            this.lblViewName.Text = "Name:";
            // 
            // PhotoViewSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblViewName);
            this.Controls.Add(this.tbViewName);
            this.Controls.Add(this.lblViews);
            this.Controls.Add(this.btnNewView);
            this.Controls.Add(this.btnStoreView);
            this.Controls.Add(this.btnDeleteView);
            this.Controls.Add(this.cbStoredViews);
            this.Name = "PhotoViewSelector";
            this.Size = new System.Drawing.Size(243, 80);
            this.ResumeLayout(false);
        }

        #endregion
        private DevComponents.DotNetBar.ButtonX btnNewView;
        private DevComponents.DotNetBar.ButtonX btnStoreView;
        private DevComponents.DotNetBar.ButtonX btnDeleteView;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cbStoredViews;
        private DevComponents.DotNetBar.LabelX lblViews;
        private DevComponents.DotNetBar.Controls.TextBoxX tbViewName;
        private DevComponents.DotNetBar.LabelX lblViewName;
    }
}

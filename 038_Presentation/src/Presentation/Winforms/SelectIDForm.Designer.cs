namespace Presentation.Winforms
{
    partial class SelectIDForm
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
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.selectIDUC = new Presentation.Winforms.SelectIDUserControl();
            this.lSelectPermanentData = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(166, 69);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "__Ok";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(247, 69);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "__Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // selectIDUC
            // 
            this.selectIDUC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.selectIDUC.GroupName = null;
            this.selectIDUC.Location = new System.Drawing.Point(12, 35);
            this.selectIDUC.Name = "selectIDUC";
            this.selectIDUC.Size = new System.Drawing.Size(310, 28);
            this.selectIDUC.TabIndex = 0;
            // 
            // lSelectPermanentData
            // 
            this.lSelectPermanentData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lSelectPermanentData.Location = new System.Drawing.Point(12, 9);
            this.lSelectPermanentData.Name = "lSelectPermanentData";
            this.lSelectPermanentData.Size = new System.Drawing.Size(310, 23);
            this.lSelectPermanentData.TabIndex = 3;
            this.lSelectPermanentData.Text = "__Select permanent data";
            this.lSelectPermanentData.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SelectIDForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(334, 101);
            this.Controls.Add(this.lSelectPermanentData);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.selectIDUC);
            this.MaximumSize = new System.Drawing.Size(9999, 140);
            this.MinimumSize = new System.Drawing.Size(350, 140);
            this.Name = "SelectIDForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "@PermanentDataName";
            this.ResumeLayout(false);

        }

        #endregion

        private SelectIDUserControl selectIDUC;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lSelectPermanentData;
    }
}

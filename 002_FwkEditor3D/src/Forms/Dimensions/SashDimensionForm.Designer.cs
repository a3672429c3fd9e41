namespace FwkEditor3D.Forms.Dimensions
{
    partial class SashDimensionForm
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.bt_OK = new System.Windows.Forms.Button();
            this.bt_Cancel = new System.Windows.Forms.Button();
            this.gb_sashDimensionType = new System.Windows.Forms.GroupBox();
            this.rb_twoTier = new System.Windows.Forms.RadioButton();
            this.rb_oneTier = new System.Windows.Forms.RadioButton();
            this.rb_equal = new System.Windows.Forms.RadioButton();
            this.gb_sashDimensionType.SuspendLayout();
            this.SuspendLayout();
            // 
            // bt_OK
            // 
            this.bt_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bt_OK.Location = new System.Drawing.Point(49, 147);
            this.bt_OK.Name = "bt_OK";
            this.bt_OK.Size = new System.Drawing.Size(75, 23);
            this.bt_OK.TabIndex = 3;
            this.bt_OK.Text = "__OK";
            this.bt_OK.UseVisualStyleBackColor = true;
            // 
            // bt_Cancel
            // 
            this.bt_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bt_Cancel.Location = new System.Drawing.Point(130, 147);
            this.bt_Cancel.Name = "bt_Cancel";
            this.bt_Cancel.Size = new System.Drawing.Size(75, 23);
            this.bt_Cancel.TabIndex = 4;
            this.bt_Cancel.Text = "__Cancel";
            this.bt_Cancel.UseVisualStyleBackColor = true;
            // 
            // gb_sashDimensionType
            // 
            this.gb_sashDimensionType.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.gb_sashDimensionType.Controls.Add(this.rb_twoTier);
            this.gb_sashDimensionType.Controls.Add(this.rb_oneTier);
            this.gb_sashDimensionType.Controls.Add(this.rb_equal);
            this.gb_sashDimensionType.Location = new System.Drawing.Point(12, 12);
            this.gb_sashDimensionType.Name = "gb_sashDimensionType";
            this.gb_sashDimensionType.Size = new System.Drawing.Size(193, 103);
            this.gb_sashDimensionType.TabIndex = 7;
            this.gb_sashDimensionType.TabStop = false;
            this.gb_sashDimensionType.Text = "_Sash dimension type";
            // 
            // rb_twoTier
            // 
            this.rb_twoTier.AutoSize = true;
            this.rb_twoTier.Location = new System.Drawing.Point(6, 65);
            this.rb_twoTier.Name = "rb_twoTier";
            this.rb_twoTier.Size = new System.Drawing.Size(68, 17);
            this.rb_twoTier.TabIndex = 2;
            this.rb_twoTier.TabStop = true;
            this.rb_twoTier.Text = "2/3   1/3";
            this.rb_twoTier.UseVisualStyleBackColor = true;
            this.rb_twoTier.CheckedChanged += new System.EventHandler(this.rb_twoTier_CheckedChanged);
            // 
            // rb_oneTier
            // 
            this.rb_oneTier.AutoSize = true;
            this.rb_oneTier.Location = new System.Drawing.Point(6, 42);
            this.rb_oneTier.Name = "rb_oneTier";
            this.rb_oneTier.Size = new System.Drawing.Size(68, 17);
            this.rb_oneTier.TabIndex = 1;
            this.rb_oneTier.TabStop = true;
            this.rb_oneTier.Text = "1/3   2/3";
            this.rb_oneTier.UseVisualStyleBackColor = true;
            this.rb_oneTier.CheckedChanged += new System.EventHandler(this.rb_oneTier_CheckedChanged);
            // 
            // rb_equal
            // 
            this.rb_equal.AutoSize = true;
            this.rb_equal.Checked = true;
            this.rb_equal.Location = new System.Drawing.Point(6, 19);
            this.rb_equal.Name = "rb_equal";
            this.rb_equal.Size = new System.Drawing.Size(58, 17);
            this.rb_equal.TabIndex = 0;
            this.rb_equal.TabStop = true;
            this.rb_equal.Text = "_Equal";
            this.rb_equal.UseVisualStyleBackColor = true;
            // 
            // SashDimensionForm
            // 
            this.AcceptButton = this.bt_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.bt_Cancel;
            this.ClientSize = new System.Drawing.Size(217, 177);
            this.Controls.Add(this.gb_sashDimensionType);
            this.Controls.Add(this.bt_OK);
            this.Controls.Add(this.bt_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SashDimensionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "_Outside sash dimensions";
            this.gb_sashDimensionType.ResumeLayout(false);
            this.gb_sashDimensionType.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button bt_OK;
        private System.Windows.Forms.Button bt_Cancel;
        private System.Windows.Forms.GroupBox gb_sashDimensionType;
        private System.Windows.Forms.RadioButton rb_equal;
        private System.Windows.Forms.RadioButton rb_twoTier;
        private System.Windows.Forms.RadioButton rb_oneTier;
    }
}

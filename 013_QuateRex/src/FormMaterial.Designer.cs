namespace QuateRex
{
    partial class FormMaterial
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
            this.MaterialMappingListView = new System.Windows.Forms.ListView();
            this.DRAVATROMaterial = new System.Windows.Forms.ColumnHeader();
            this.RevitMaterial = new System.Windows.Forms.ColumnHeader();
            this.DRAVATROMaterialSelect = new System.Windows.Forms.ComboBox();
            this.RevitMaterialSelect = new System.Windows.Forms.ComboBox();
            this.LabelDRAVATROMaterial = new System.Windows.Forms.Label();
            this.LabelRevitMaterial = new System.Windows.Forms.Label();
            this.SaveMapping = new System.Windows.Forms.Button();
            this.LoadMapping = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // MaterialMappingListView
            // 
            this.MaterialMappingListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MaterialMappingListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.DRAVATROMaterial,
            this.RevitMaterial});
            this.MaterialMappingListView.GridLines = true;
            this.MaterialMappingListView.Location = new System.Drawing.Point(12, 89);
            this.MaterialMappingListView.MultiSelect = false;
            this.MaterialMappingListView.Name = "MaterialMappingListView";
            this.MaterialMappingListView.Size = new System.Drawing.Size(658, 178);
            this.MaterialMappingListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.MaterialMappingListView.TabIndex = 0;
            this.MaterialMappingListView.UseCompatibleStateImageBehavior = false;
            this.MaterialMappingListView.View = System.Windows.Forms.View.Details;
            this.MaterialMappingListView.SelectedIndexChanged += new System.EventHandler(this.MaterialMappingListView_SelectedIndexChanged);
            // 
            // DRAVATROMaterial
            // 
            this.DRAVATROMaterial.Text = "DRAVATRO Material";
            this.DRAVATROMaterial.Width = 325;
            // 
            // RevitMaterial
            // 
            this.RevitMaterial.Text = "Revit Material";
            this.RevitMaterial.Width = 325;
            // 
            // DRAVATROMaterialSelect
            // 
            this.DRAVATROMaterialSelect.FormattingEnabled = true;
            this.DRAVATROMaterialSelect.Location = new System.Drawing.Point(12, 23);
            this.DRAVATROMaterialSelect.Name = "DRAVATROMaterialSelect";
            this.DRAVATROMaterialSelect.Size = new System.Drawing.Size(320, 24);
            this.DRAVATROMaterialSelect.TabIndex = 1;
            this.DRAVATROMaterialSelect.SelectedIndexChanged += new System.EventHandler(this.DRAVATROMaterialSelect_SelectedIndexChanged);
            // 
            // RevitMaterialSelect
            // 
            this.RevitMaterialSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.RevitMaterialSelect.FormattingEnabled = true;
            this.RevitMaterialSelect.Location = new System.Drawing.Point(343, 23);
            this.RevitMaterialSelect.Name = "RevitMaterialSelect";
            this.RevitMaterialSelect.Size = new System.Drawing.Size(327, 24);
            this.RevitMaterialSelect.TabIndex = 2;
            this.RevitMaterialSelect.SelectedIndexChanged += new System.EventHandler(this.RevitMaterialSelect_SelectedIndexChanged);
            // 
            // LabelDRAVATROMaterial
            // 
            this.LabelDRAVATROMaterial.AutoSize = true;
            this.LabelDRAVATROMaterial.Location = new System.Drawing.Point(12, 54);
            this.LabelDRAVATROMaterial.Name = "LabelDRAVATROMaterial";
            this.LabelDRAVATROMaterial.Size = new System.Drawing.Size(90, 17);
            this.LabelDRAVATROMaterial.TabIndex = 3;
            this.LabelDRAVATROMaterial.Text = "DRAVATRO Material";
            // 
            // LabelRevitMaterial
            // 
            this.LabelRevitMaterial.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelRevitMaterial.AutoSize = true;
            this.LabelRevitMaterial.Location = new System.Drawing.Point(340, 54);
            this.LabelRevitMaterial.Name = "LabelRevitMaterial";
            this.LabelRevitMaterial.Size = new System.Drawing.Size(94, 17);
            this.LabelRevitMaterial.TabIndex = 4;
            this.LabelRevitMaterial.Text = "Revit Material";
            // 
            // SaveMapping
            // 
            this.SaveMapping.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.SaveMapping.Location = new System.Drawing.Point(397, 282);
            this.SaveMapping.Name = "SaveMapping";
            this.SaveMapping.Size = new System.Drawing.Size(273, 30);
            this.SaveMapping.TabIndex = 5;
            this.SaveMapping.Text = "Akzeptieren und Speichern";
            this.SaveMapping.UseVisualStyleBackColor = true;
            this.SaveMapping.Click += new System.EventHandler(this.SaveMapping_Click);
            // 
            // LoadMapping
            // 
            this.LoadMapping.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LoadMapping.Location = new System.Drawing.Point(12, 282);
            this.LoadMapping.Name = "LoadMapping";
            this.LoadMapping.Size = new System.Drawing.Size(273, 30);
            this.LoadMapping.TabIndex = 6;
            this.LoadMapping.Text = "Mapping Datei laden";
            this.LoadMapping.UseVisualStyleBackColor = true;
            this.LoadMapping.Click += new System.EventHandler(this.LoadMapping_Click);
            // 
            // FormMaterial
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(682, 320);
            this.Controls.Add(this.LoadMapping);
            this.Controls.Add(this.SaveMapping);
            this.Controls.Add(this.LabelRevitMaterial);
            this.Controls.Add(this.LabelDRAVATROMaterial);
            this.Controls.Add(this.RevitMaterialSelect);
            this.Controls.Add(this.DRAVATROMaterialSelect);
            this.Controls.Add(this.MaterialMappingListView);
            this.MinimumSize = new System.Drawing.Size(700, 300);
            this.Name = "FormMaterial";
            this.Text = "Material Zuordnung";
            this.Load += new System.EventHandler(this.FormMaterial_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListView MaterialMappingListView;
        private System.Windows.Forms.ComboBox DRAVATROMaterialSelect;
        private System.Windows.Forms.ComboBox RevitMaterialSelect;
        private System.Windows.Forms.Label LabelDRAVATROMaterial;
        private System.Windows.Forms.Label LabelRevitMaterial;
        private System.Windows.Forms.Button SaveMapping;
        private System.Windows.Forms.Button LoadMapping;
        private System.Windows.Forms.ColumnHeader DRAVATROMaterial;
        private System.Windows.Forms.ColumnHeader RevitMaterial;


    }
}

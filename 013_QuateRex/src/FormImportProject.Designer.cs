namespace QuateRex
{
    partial class FormImportProject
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
            this.StartImport = new System.Windows.Forms.Button();
            this.ImportProgressBar = new System.Windows.Forms.ProgressBar();
            this.LabelProgress = new System.Windows.Forms.Label();
            this.UpdateConstructions = new System.Windows.Forms.CheckBox();
            this.Materials = new System.Windows.Forms.Button();
            this.SelectConstruction = new System.Windows.Forms.Button();
            this.Filename = new System.Windows.Forms.TextBox();
            this.ImportFineRepresentation = new System.Windows.Forms.CheckBox();
            this.MappingName = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // StartImport
            // 
            this.StartImport.Enabled = false;
            this.StartImport.Location = new System.Drawing.Point(12, 158);
            this.StartImport.Margin = new System.Windows.Forms.Padding(4);
            this.StartImport.Name = "StartImport";
            this.StartImport.Size = new System.Drawing.Size(253, 32);
            this.StartImport.TabIndex = 0;
            this.StartImport.Text = "Import starten";
            this.StartImport.UseVisualStyleBackColor = true;
            this.StartImport.Click += new System.EventHandler(this.bnImportTestModel_Click);
            // 
            // ImportProgressBar
            // 
            this.ImportProgressBar.Location = new System.Drawing.Point(302, 162);
            this.ImportProgressBar.Margin = new System.Windows.Forms.Padding(4);
            this.ImportProgressBar.Name = "ImportProgressBar";
            this.ImportProgressBar.Size = new System.Drawing.Size(366, 28);
            this.ImportProgressBar.TabIndex = 2;
            // 
            // LabelProgress
            // 
            this.LabelProgress.AutoSize = true;
            this.LabelProgress.Location = new System.Drawing.Point(343, 141);
            this.LabelProgress.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.LabelProgress.Name = "LabelProgress";
            this.LabelProgress.Size = new System.Drawing.Size(114, 17);
            this.LabelProgress.TabIndex = 3;
            this.LabelProgress.Text = "Import Fortschritt";
            this.LabelProgress.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // UpdateConstructions
            // 
            this.UpdateConstructions.AutoSize = true;
            this.UpdateConstructions.Location = new System.Drawing.Point(12, 198);
            this.UpdateConstructions.Margin = new System.Windows.Forms.Padding(4);
            this.UpdateConstructions.Name = "UpdateConstructions";
            this.UpdateConstructions.Size = new System.Drawing.Size(253, 21);
            this.UpdateConstructions.TabIndex = 1;
            this.UpdateConstructions.Text = "Existierende Konstruktions updaten";
            this.UpdateConstructions.UseVisualStyleBackColor = true;
            // 
            // Materials
            // 
            this.Materials.Enabled = false;
            this.Materials.Location = new System.Drawing.Point(12, 94);
            this.Materials.Name = "Materials";
            this.Materials.Size = new System.Drawing.Size(253, 32);
            this.Materials.TabIndex = 4;
            this.Materials.Text = "Materialien";
            this.Materials.UseVisualStyleBackColor = true;
            this.Materials.Click += new System.EventHandler(this.Materials_Click);
            // 
            // SelectConstruction
            // 
            this.SelectConstruction.Location = new System.Drawing.Point(12, 31);
            this.SelectConstruction.Name = "SelectConstruction";
            this.SelectConstruction.Size = new System.Drawing.Size(253, 32);
            this.SelectConstruction.TabIndex = 5;
            this.SelectConstruction.Text = "Konstruktion auswählen";
            this.SelectConstruction.UseVisualStyleBackColor = true;
            this.SelectConstruction.Click += new System.EventHandler(this.SelectConstruction_Click);
            // 
            // Filename
            // 
            this.Filename.Location = new System.Drawing.Point(302, 31);
            this.Filename.Multiline = true;
            this.Filename.Name = "Filename";
            this.Filename.ReadOnly = true;
            this.Filename.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.Filename.Size = new System.Drawing.Size(366, 44);
            this.Filename.TabIndex = 7;
            this.Filename.Text = "Konstruktion auswählen...";
            this.Filename.WordWrap = false;
            // 
            // ImportFineRepresentation
            // 
            this.ImportFineRepresentation.AutoSize = true;
            this.ImportFineRepresentation.Location = new System.Drawing.Point(13, 227);
            this.ImportFineRepresentation.Name = "ImportFineRepresentation";
            this.ImportFineRepresentation.Size = new System.Drawing.Size(241, 21);
            this.ImportFineRepresentation.TabIndex = 8;
            this.ImportFineRepresentation.Text = "Feine Repräsentation importieren";
            this.ImportFineRepresentation.UseVisualStyleBackColor = true;
            // 
            // MappingName
            // 
            this.MappingName.Location = new System.Drawing.Point(302, 94);
            this.MappingName.Multiline = true;
            this.MappingName.Name = "MappingName";
            this.MappingName.ReadOnly = true;
            this.MappingName.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.MappingName.Size = new System.Drawing.Size(366, 44);
            this.MappingName.TabIndex = 9;
            this.MappingName.Text = "Material Zuordnung auswählen...";
            this.MappingName.WordWrap = false;
            // 
            // FormImportProject
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(689, 259);
            this.Controls.Add(this.MappingName);
            this.Controls.Add(this.ImportFineRepresentation);
            this.Controls.Add(this.Filename);
            this.Controls.Add(this.SelectConstruction);
            this.Controls.Add(this.Materials);
            this.Controls.Add(this.LabelProgress);
            this.Controls.Add(this.ImportProgressBar);
            this.Controls.Add(this.UpdateConstructions);
            this.Controls.Add(this.StartImport);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormImportProject";
            this.Text = "DRAVATRO Konstruktion importieren";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FormImportProject_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button StartImport;
        private System.Windows.Forms.ProgressBar ImportProgressBar;
        private System.Windows.Forms.Label LabelProgress;
        private System.Windows.Forms.CheckBox UpdateConstructions;
        private System.Windows.Forms.Button Materials;
        private System.Windows.Forms.Button SelectConstruction;
        private System.Windows.Forms.TextBox Filename;
        private System.Windows.Forms.CheckBox ImportFineRepresentation;
        private System.Windows.Forms.TextBox MappingName;
    }
}

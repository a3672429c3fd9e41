namespace QuateRex
{
    partial class FormExport
    {
        private System.ComponentModel.IContainer   components = null;

        private System.Windows.Forms.ComboBox      Series;
        private System.Windows.Forms.Label         LabelSeries;
        private System.Windows.Forms.TextBox       ConstructionId;
        private System.Windows.Forms.Label         LabelProject;
        private System.Windows.Forms.Label         LabelConstruction;
        private System.Windows.Forms.TextBox       ProjectId;
        private System.Windows.Forms.CheckBox      SaveToFile;
        private System.Windows.Forms.Button        StartExport;



        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        private void InitializeComponent()
        {
            this.Series = new System.Windows.Forms.ComboBox();
            this.LabelSeries = new System.Windows.Forms.Label();
            this.ConstructionId = new System.Windows.Forms.TextBox();
            this.LabelProject = new System.Windows.Forms.Label();
            this.LabelConstruction = new System.Windows.Forms.Label();
            this.ProjectId = new System.Windows.Forms.TextBox();
            this.SaveToFile = new System.Windows.Forms.CheckBox();
            this.StartExport = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Series
            // 
            this.Series.FormattingEnabled = true;
            this.Series.Location = new System.Drawing.Point(12, 76);
            this.Series.Name = "Series";
            this.Series.Size = new System.Drawing.Size(236, 24);
            this.Series.TabIndex = 0;
            this.Series.Text = "Series";
            // 
            // LabelSeries
            // 
            this.LabelSeries.AutoSize = true;
            this.LabelSeries.Location = new System.Drawing.Point(12, 103);
            this.LabelSeries.Name = "LabelSeries";
            this.LabelSeries.Size = new System.Drawing.Size(163, 17);
            this.LabelSeries.TabIndex = 1;
            this.LabelSeries.Text = "DRAVATRO Konstruktions Serie";
            // 
            // ConstructionId
            // 
            this.ConstructionId.Location = new System.Drawing.Point(319, 12);
            this.ConstructionId.Name = "ConstructionId";
            this.ConstructionId.Size = new System.Drawing.Size(265, 22);
            this.ConstructionId.TabIndex = 2;
            this.ConstructionId.TextChanged += new System.EventHandler(this.ConstructionId_TextChanged);
            // 
            // LabelProject
            // 
            this.LabelProject.AutoSize = true;
            this.LabelProject.Location = new System.Drawing.Point(12, 37);
            this.LabelProject.Name = "LabelProject";
            this.LabelProject.Size = new System.Drawing.Size(213, 17);
            this.LabelProject.TabIndex = 3;
            this.LabelProject.Text = "DRAVATRO Projekt Id (max. 10 Buchst.)";
            // 
            // LabelConstruction
            // 
            this.LabelConstruction.AutoSize = true;
            this.LabelConstruction.Location = new System.Drawing.Point(316, 37);
            this.LabelConstruction.Name = "LabelConstruction";
            this.LabelConstruction.Size = new System.Drawing.Size(255, 17);
            this.LabelConstruction.TabIndex = 4;
            this.LabelConstruction.Text = "DRAVATRO Konstruktions Id (max. 12 Buchst.)";
            // 
            // ProjectId
            // 
            this.ProjectId.Location = new System.Drawing.Point(12, 12);
            this.ProjectId.Name = "ProjectId";
            this.ProjectId.Size = new System.Drawing.Size(260, 22);
            this.ProjectId.TabIndex = 5;
            this.ProjectId.TextChanged += new System.EventHandler(this.ProjectId_TextChanged);
            // 
            // SaveToFile
            // 
            this.SaveToFile.AutoSize = true;
            this.SaveToFile.Checked = true;
            this.SaveToFile.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SaveToFile.Location = new System.Drawing.Point(319, 76);
            this.SaveToFile.Name = "SaveToFile";
            this.SaveToFile.Size = new System.Drawing.Size(152, 21);
            this.SaveToFile.TabIndex = 7;
            this.SaveToFile.Text = "Als Datei speichern";
            this.SaveToFile.UseVisualStyleBackColor = true;
            // 
            // StartExport
            // 
            this.StartExport.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.StartExport.Location = new System.Drawing.Point(319, 100);
            this.StartExport.Name = "StartExport";
            this.StartExport.Size = new System.Drawing.Size(252, 32);
            this.StartExport.TabIndex = 8;
            this.StartExport.Text = "Export starten";
            this.StartExport.UseVisualStyleBackColor = true;
            this.StartExport.Click += new System.EventHandler(this.StartExport_Click);
            // 
            // FormExport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(594, 141);
            this.Controls.Add(this.StartExport);
            this.Controls.Add(this.SaveToFile);
            this.Controls.Add(this.ProjectId);
            this.Controls.Add(this.LabelConstruction);
            this.Controls.Add(this.LabelProject);
            this.Controls.Add(this.ConstructionId);
            this.Controls.Add(this.LabelSeries);
            this.Controls.Add(this.Series);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormExport";
            this.Text = "Konstruktion exportieren";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

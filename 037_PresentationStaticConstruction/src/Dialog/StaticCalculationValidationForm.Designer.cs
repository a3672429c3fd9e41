using System.Windows.Forms;

namespace Presentation.StaticConstruction.Dialog {
   partial class StaticCalculationValidationForm {
      /// <summary> 
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      private Label lDesc;
      private GroupBox gbResult;
      private Button btnValidate;
      private TableLayoutPanel tableLayoutPanel3;
      private DevComponents.DotNetBar.Controls.RichTextBoxEx rtbResults;
      private ProgressBar pbValidationProgress;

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
         this.lDesc = new System.Windows.Forms.Label();
         this.gbResult = new System.Windows.Forms.GroupBox();
         this.rtbResults = new DevComponents.DotNetBar.Controls.RichTextBoxEx();
         this.btnValidate = new System.Windows.Forms.Button();
         this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
         this.pbValidationProgress = new System.Windows.Forms.ProgressBar();
         this.gbResult.SuspendLayout();
         this.tableLayoutPanel3.SuspendLayout();
         this.SuspendLayout();
         // 
         // lDesc
         // 
         this.lDesc.AutoSize = true;
         this.lDesc.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.lDesc.Location = new System.Drawing.Point(3, 3);
         this.lDesc.Margin = new System.Windows.Forms.Padding(3);
         this.lDesc.Name = "lDesc";
         this.lDesc.Padding = new System.Windows.Forms.Padding(5);
         this.lDesc.Size = new System.Drawing.Size(113, 31);
         this.lDesc.TabIndex = 0;
         this.lDesc.Text = "__Validation";
         // 
         // gbResult
         // 
         this.gbResult.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this.gbResult.Controls.Add(this.rtbResults);
         this.gbResult.Dock = System.Windows.Forms.DockStyle.Fill;
         this.gbResult.Location = new System.Drawing.Point(3, 88);
         this.gbResult.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
         this.gbResult.Name = "gbResult";
         this.gbResult.Size = new System.Drawing.Size(253, 308);
         this.gbResult.TabIndex = 0;
         this.gbResult.TabStop = false;
         this.gbResult.Text = "__RESULTS";
         // 
         // rtbResults
         // 
         this.rtbResults.BackgroundStyle.Class = "RichTextBoxBorder";
         this.rtbResults.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
         this.rtbResults.Dock = System.Windows.Forms.DockStyle.Fill;
         this.rtbResults.Location = new System.Drawing.Point(3, 16);
         this.rtbResults.Name = "rtbResults";
         this.rtbResults.ReadOnly = true;
         this.rtbResults.Rtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Micros" +
    "oft Sans Serif;}}\r\n\\viewkind4\\uc1\\pard\\f0\\fs17\\par\r\n}\r\n";
         this.rtbResults.Size = new System.Drawing.Size(247, 289);
         this.rtbResults.TabIndex = 0;
         this.rtbResults.WordWrap = false;
         // 
         // btnValidate
         // 
         this.btnValidate.Dock = System.Windows.Forms.DockStyle.Top;
         this.btnValidate.Location = new System.Drawing.Point(3, 40);
         this.btnValidate.Name = "btnValidate";
         this.btnValidate.Size = new System.Drawing.Size(253, 23);
         this.btnValidate.TabIndex = 1;
         this.btnValidate.Text = "__Validate";
         this.btnValidate.UseVisualStyleBackColor = true;
         this.btnValidate.Click += new System.EventHandler(this.btnValidate_Click);
         // 
         // tableLayoutPanel3
         // 
         this.tableLayoutPanel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this.tableLayoutPanel3.ColumnCount = 1;
         this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this.tableLayoutPanel3.Controls.Add(this.lDesc, 0, 0);
         this.tableLayoutPanel3.Controls.Add(this.btnValidate, 0, 1);
         this.tableLayoutPanel3.Controls.Add(this.pbValidationProgress, 0, 2);
         this.tableLayoutPanel3.Controls.Add(this.gbResult, 0, 3);
         this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
         this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
         this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
         this.tableLayoutPanel3.Name = "tableLayoutPanel3";
         this.tableLayoutPanel3.RowCount = 4;
         this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this.tableLayoutPanel3.Size = new System.Drawing.Size(259, 396);
         this.tableLayoutPanel3.TabIndex = 4;
         // 
         // pbValidationProgress
         // 
         this.pbValidationProgress.Dock = System.Windows.Forms.DockStyle.Fill;
         this.pbValidationProgress.Location = new System.Drawing.Point(6, 66);
         this.pbValidationProgress.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
         this.pbValidationProgress.Name = "pbValidationProgress";
         this.pbValidationProgress.Size = new System.Drawing.Size(247, 10);
         this.pbValidationProgress.TabIndex = 2;
         this.pbValidationProgress.Visible = false;
         // 
         // StaticCalculationValidationForm
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this.BackColor = System.Drawing.SystemColors.Window;
         this.Controls.Add(this.tableLayoutPanel3);
         this.Name = "StaticCalculationValidationForm";
         this.Size = new System.Drawing.Size(259, 396);
         this.gbResult.ResumeLayout(false);
         this.tableLayoutPanel3.ResumeLayout(false);
         this.tableLayoutPanel3.PerformLayout();
         this.ResumeLayout(false);

      }

      #endregion
   }
}

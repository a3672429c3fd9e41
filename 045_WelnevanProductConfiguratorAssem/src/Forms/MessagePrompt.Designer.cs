namespace Welnevan.ProductConfigurator.Assembling.Forms {

  partial class MessagePrompt {

    private System.ComponentModel.IContainer components;

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.btnRename = new System.Windows.Forms.Button();
      this.btnOverwrite = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.lblText = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // btnRename
      // 
      this.btnRename.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnRename.Location = new System.Drawing.Point(15, 82);
      this.btnRename.Name = "btnRename";
      this.btnRename.Size = new System.Drawing.Size(75, 23);
      this.btnRename.TabIndex = 0;
      this.btnRename.Text = "Rename";
      this.btnRename.UseVisualStyleBackColor = true;
      // 
      // btnOverwrite
      // 
      this.btnOverwrite.DialogResult = System.Windows.Forms.DialogResult.Yes;
      this.btnOverwrite.Location = new System.Drawing.Point(96, 82);
      this.btnOverwrite.Name = "btnOverwrite";
      this.btnOverwrite.Size = new System.Drawing.Size(75, 23);
      this.btnOverwrite.TabIndex = 1;
      this.btnOverwrite.Text = "Overwrite";
      this.btnOverwrite.UseVisualStyleBackColor = true;
      // 
      // btnCancel
      // 
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(177, 82);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 2;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      // 
      // lblText
      // 
      this.lblText.Location = new System.Drawing.Point(12, 9);
      this.lblText.Name = "lblText";
      this.lblText.Size = new System.Drawing.Size(246, 70);
      this.lblText.TabIndex = 4;
      this.lblText.Text = "99 conflicting categories !\r\n99 conflicting materials !\r\n99 conflicting texture files !\r\n\r\nHow do you want to proceed ?\r\n";
      this.lblText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // MessagePrompt
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(270, 117);
      this.ControlBox = false;
      this.Controls.Add(this.lblText);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOverwrite);
      this.Controls.Add(this.btnRename);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "MessagePrompt";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "MessagePrompt";
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.Button btnRename;
    private System.Windows.Forms.Button btnOverwrite;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Label lblText;
  }
}

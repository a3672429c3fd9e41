namespace Welnevan.ProductConfigurator.Assembling.Forms
{
	partial class InputNameFormWithComboBox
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
			this.cbChoises = new System.Windows.Forms.ComboBox();
			this.lblChoises = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(18, 76);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(156, 76);
			// 
			// tbName
			// 
			this.tbName.Location = new System.Drawing.Point(108, 12);
			// 
			// lblName
			// 
			this.lblName.AutoSize = false;
			this.lblName.Location = new System.Drawing.Point(15, 15);
			this.lblName.Size = new System.Drawing.Size(87, 13);
			this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbChoises
			// 
			this.cbChoises.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbChoises.FormattingEnabled = true;
			this.cbChoises.Location = new System.Drawing.Point(108, 38);
			this.cbChoises.Name = "cbChoises";
			this.cbChoises.Size = new System.Drawing.Size(123, 21);
			this.cbChoises.TabIndex = 4;
			// 
			// lblChoises
			// 
			this.lblChoises.Location = new System.Drawing.Point(15, 41);
			this.lblChoises.Name = "lblChoises";
			this.lblChoises.Size = new System.Drawing.Size(87, 13);
			this.lblChoises.TabIndex = 5;
			this.lblChoises.Text = "Material files:";
			this.lblChoises.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// InputNameFormWithComboBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(243, 106);
			this.Controls.Add(this.lblChoises);
			this.Controls.Add(this.cbChoises);
			this.Name = "InputNameFormWithComboBox";
			this.Controls.SetChildIndex(this.tbName, 0);
			this.Controls.SetChildIndex(this.lblName, 0);
			this.Controls.SetChildIndex(this.btnOk, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.cbChoises, 0);
			this.Controls.SetChildIndex(this.lblChoises, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.ComboBox cbChoises;
		private System.Windows.Forms.Label lblChoises;
	}
}

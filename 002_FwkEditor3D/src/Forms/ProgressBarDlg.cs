/*
 * Shows a small dialog whose caption and progress bar follow a shared ProgressBarThreadHandleData
 * object. The timer starts in the constructor. Every 10 ms tick copies the object's current Title
 * and Percentage onto the form, so the values are read by polling instead of being pushed from the
 * data object.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Framework3D;


namespace FwkEditor3D.Forms
{
	public class ProgressBarDlg : Form
	{
		private ProgressBarThreadHandleData mPBThreadHandleData;

		public ProgressBarDlg(ProgressBarThreadHandleData aPBThreadHandleData)
		{
			InitializeComponent();
			this.mPBThreadHandleData = aPBThreadHandleData;
			this.Text = this.mPBThreadHandleData.Title;
			this.timer1.Start();
		}

		/// <summary>
		/// ProgressBar.Value throws ArgumentOutOfRangeException when Percentage is outside the
		/// bar's Minimum to Maximum range, which is 0 to 100 here.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			this.Text = this.mPBThreadHandleData.Title;
			this.progressBar1.Value = this.mPBThreadHandleData.Percentage;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
            this.components = new System.ComponentModel.Container();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(7, 12);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(433, 23);
            this.progressBar1.TabIndex = 1;
            // 
            // timer1
            // 
            this.timer1.Interval = 10;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // ProgressBarDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(452, 47);
            this.ControlBox = false;
            this.Controls.Add(this.progressBar1);
            this.Location = new System.Drawing.Point(300, 100);
            this.Name = "ProgressBarDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Text";
            this.ResumeLayout(false);
        }

		#endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Timer timer1;
    }
}

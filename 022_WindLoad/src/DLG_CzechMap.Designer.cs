namespace WindLoad
{
	partial class DLG_CzechMap
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		protected void raise_RegionClick(object value0, MapControlEventArgs value1)
		{
			MapControlEventHandler handler = RegionClick;
			if (handler != null)
			{
				handler(value0, value1);
			}
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DLG_CzechMap));
			this.velranexPanelMain = new System.Windows.Forms.Panel();
			this.pictureBoxMask = new System.Windows.Forms.PictureBox();
			this.pictureBoxMap = new System.Windows.Forms.PictureBox();
			this.velranexGroupBoxMap = new System.Windows.Forms.GroupBox();
			this.velranexButtonClose = new System.Windows.Forms.Button();
			this.velranexPanelMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) (this.pictureBoxMask)).BeginInit();
			((System.ComponentModel.ISupportInitialize) (this.pictureBoxMap)).BeginInit();
			this.SuspendLayout();
			// 
			// velranexPanelMain
			// 
			this.velranexPanelMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.velranexPanelMain.Controls.Add(this.pictureBoxMask);
			this.velranexPanelMain.Controls.Add(this.pictureBoxMap);
			this.velranexPanelMain.Controls.Add(this.velranexGroupBoxMap);
			this.velranexPanelMain.Controls.Add(this.velranexButtonClose);
			this.velranexPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.velranexPanelMain.Location = new System.Drawing.Point(0, 0);
			this.velranexPanelMain.Name = "velranexPanelMain";
			this.velranexPanelMain.Size = new System.Drawing.Size(617, 630);
			this.velranexPanelMain.TabIndex = 4;
			// 
			// pictureBoxMask
			// 
			this.pictureBoxMask.InitialImage = ((System.Drawing.Image) (resources.GetObject("pictureBoxMask.InitialImage")));
			this.pictureBoxMask.Location = new System.Drawing.Point(134, 588);
			this.pictureBoxMask.Name = "pictureBoxMask";
			this.pictureBoxMask.Size = new System.Drawing.Size(100, 31);
			this.pictureBoxMask.TabIndex = 5;
			this.pictureBoxMask.TabStop = false;
			// 
			// pictureBoxMap
			// 
			this.pictureBoxMap.InitialImage = ((System.Drawing.Image) (resources.GetObject("pictureBoxMap.InitialImage")));
			this.pictureBoxMap.Location = new System.Drawing.Point(12, 583);
			this.pictureBoxMap.Name = "pictureBoxMap";
			this.pictureBoxMap.Size = new System.Drawing.Size(100, 36);
			this.pictureBoxMap.TabIndex = 4;
			this.pictureBoxMap.TabStop = false;
			this.pictureBoxMap.Visible = false;
			// 
			// velranexGroupBoxMap
			// 
			this.velranexGroupBoxMap.Dock = System.Windows.Forms.DockStyle.Top;
			this.velranexGroupBoxMap.Location = new System.Drawing.Point(0, 0);
			this.velranexGroupBoxMap.Name = "velranexGroupBoxMap";
			this.velranexGroupBoxMap.Size = new System.Drawing.Size(617, 575);
			this.velranexGroupBoxMap.TabIndex = 3;
			this.velranexGroupBoxMap.TabStop = false;
			this.velranexGroupBoxMap.Text = "__Map";
			// 
			// velranexButtonClose
			// 
			this.velranexButtonClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.velranexButtonClose.BackColor = System.Drawing.Color.Transparent;
			this.velranexButtonClose.Location = new System.Drawing.Point(534, 598);
			this.velranexButtonClose.MinimumSize = new System.Drawing.Size(0, 20);
			this.velranexButtonClose.Name = "velranexButtonClose";
			this.velranexButtonClose.Size = new System.Drawing.Size(75, 23);
			this.velranexButtonClose.TabIndex = 2;
			this.velranexButtonClose.Text = "__Close";
			this.velranexButtonClose.UseVisualStyleBackColor = false;
			this.velranexButtonClose.Click += new System.EventHandler(this.velranexButtonClose_Click);
			// 
			// DLG_CzechMap
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(617, 630);
			this.Controls.Add(this.velranexPanelMain);
			this.ForeColor = System.Drawing.SystemColors.WindowText;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DLG_CzechMap";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.velranexPanelMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize) (this.pictureBoxMask)).EndInit();
			((System.ComponentModel.ISupportInitialize) (this.pictureBoxMap)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Panel velranexPanelMain;
		private System.Windows.Forms.Button velranexButtonClose;
		private System.Windows.Forms.GroupBox velranexGroupBoxMap;
		private CTR_MapView mapView;
        private System.Windows.Forms.PictureBox pictureBoxMap;
        private System.Windows.Forms.PictureBox pictureBoxMask;

    }
}

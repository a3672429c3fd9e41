namespace Welnevan.GridManager.Tools.Dialogs
{
	partial class DistanceDialog
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lbDistance = new System.Windows.Forms.Label();
			this.tbDistance = new Welnevan.UIControls.DelayedLimitedTextBox( this.components );
			this.SuspendLayout();
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point( 143, 11 );
			this.btnOk.Size = new System.Drawing.Size( 46, 21 );
			// 
			// lbDistance
			// 
			this.lbDistance.AutoSize = true;
			this.lbDistance.Location = new System.Drawing.Point( 5, 15 );
			this.lbDistance.Name = "lbDistance";
			this.lbDistance.Size = new System.Drawing.Size( 52, 13 );
			this.lbDistance.TabIndex = 1;
			this.lbDistance.Text = "Distance:";
			// 
			// tbDistance
			// 
			this.tbDistance.DefaultValue = 0D;
			this.tbDistance.DoubleValue = 0D;
			this.tbDistance.EqualityCheck = true;
			this.tbDistance.IntValue = 0;
			this.tbDistance.Location = new System.Drawing.Point( 61, 12 );
			this.tbDistance.MaxValue = double.MaxValue;
			this.tbDistance.MinValue = double.MinValue;
			this.tbDistance.Name = "tbDistance";
			this.tbDistance.OnlyInteger = false;
			this.tbDistance.Size = new System.Drawing.Size( 76, 20 );
			this.tbDistance.TabIndex = 2;
			this.tbDistance.Text = "0";
			this.tbDistance.Timeout = 1000;
			this.tbDistance.ValueChanged += new System.EventHandler( this.tbDistance_ValueChanged );
			this.tbDistance.KeyUp += new System.Windows.Forms.KeyEventHandler( this.tbDistance_KeyUp );
			// 
			// DistanceDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 198, 41 );
			this.Controls.Add( this.tbDistance );
			this.Controls.Add( this.lbDistance );
			this.Name = "DistanceDialog";
			this.Text = "DistanceDialog";
			this.Controls.SetChildIndex( this.lbDistance, 0 );
			this.Controls.SetChildIndex( this.btnOk, 0 );
			this.Controls.SetChildIndex( this.tbDistance, 0 );
			this.ResumeLayout( false );
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label lbDistance;
		private Welnevan.UIControls.DelayedLimitedTextBox tbDistance;
	}
}

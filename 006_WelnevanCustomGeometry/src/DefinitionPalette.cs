/*
 * A fixed-border tool window that stays on top and has no taskbar entry. ArrangeControls stacks
 * its child controls at the left edge in collection order, then sizes the window to the widest
 * child and to their total height plus the caption height.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace Welnevan.CustomGeometry
{
	public class DefinitionPalette : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		public DefinitionPalette()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Example: children 153×93 and 120×50 are placed at y = 0 and y = 93, and the window
		/// becomes 153 wide and 143 plus the caption height tall.
		/// </summary>
		public virtual void ArrangeControls()
		{
			int _Height = 0;
			int _Width = 0;

			foreach (Control _Control in Controls)
			{
				_Control.Location = new Point(0, _Height);
				if (_Control.Width > _Width)
				{
					_Width = _Control.Width;
				}
				_Height += _Control.Height;
			}
			this.Size = new Size(_Width, _Height + SystemInformation.CaptionHeight);
		}


		#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if( components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// DefinitionPalette
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(329, 249);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "DefinitionPalette";
			this.ShowInTaskbar = false;
			this.Text = "DefinitionPalette";
			this.TopMost = true;
			this.ResumeLayout(false);
		}

		#endregion
	}
}
